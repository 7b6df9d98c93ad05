// Stand-in for the Unity engine, written for this project: time, input, camera, 2D physics, sound,
// renderers, logging and assets. What a player would see or hear is written to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { A, D, R, Space, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Mouse0 }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>Set by the host: a key that goes down counts as pressed for the next frame.</summary>
        public static void Set(KeyCode key, bool pressed) {
            if (!pressed) held.Remove(key);
            else if (held.Add(key)) down.Add(key);
        }

        internal static void EndFrame() => down.Clear();
    }

    public static class Screen {
        public static int width = 800, height = 600;
    }

    public class Camera : Component {
        public float orthographicSize = 5f;

        public static Camera main => Engine.Components<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        /// <summary>
        /// Camera rotation is ignored here, with Screen.height / (2 × orthographicSize) pixels per
        /// unit, 60 at size 5 on the 800 by 600 screen; Unity takes the camera's rotation into
        /// account.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, p.z + c.z);
        }
    }

    /// <summary>A box of size around its object's position.</summary>
    public class Collider2D : Component {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box ignores the transform's scale and rotation, unlike Unity's BoxCollider2D, which
        /// scales and turns with it.
        /// </summary>
        internal bool Overlaps(Collider2D other) {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y;
        }

        internal float Distance(Vector2 point) {
            Vector3 d = (Vector3)point - transform.position;
            return new Vector3(Math.Max(Math.Abs(d.x) - size.x / 2, 0), Math.Max(Math.Abs(d.y) - size.y / 2, 0)).magnitude;
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
    }

    public class Collision2D {
        public Collider2D collider;
    }

    public static class Physics2D {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.Components<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(point) <= radius).ToArray();

        /// <summary>Moves each body by its velocity, then sends enter messages for pairs that began to overlap.</summary>
        internal static void Step() {
            // Step adds no gravity and never pushes bodies apart, so a solid overlap only sends
            // the message, and no Stay or Exit messages are sent; Unity's physics does all of
            // these.
            foreach (Rigidbody2D body in Engine.Components<Rigidbody2D>()) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            List<Collider2D> all = Engine.Components<Collider2D>();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++) {
                for (int j = i + 1; j < all.Count; j++) {
                    Collider2D a = all[i], b = all[j];
                    if (!a.GetComponent<Rigidbody2D>() && !b.GetComponent<Rigidbody2D>() || !a.Overlaps(b)) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b)) || contacts.Contains((b, a))) continue;
                    if (a.isTrigger || b.isTrigger) {
                        Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                    } else {
                        Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            }
            contacts = touching;
        }
    }

    public class AudioClip : Object {
        public float length;
    }

    public class AudioSource : Component {
        public AudioClip clip;

        public void Play() => Console.WriteLine("sound: " + clip.name);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine("sound: " + clip.name);
    }

    public class Animator : Component {
        public void SetTrigger(string name) => Console.WriteLine("animation: " + gameObject.name + " " + name);
    }

    public class Sprite : Object {}
    public class Material : Object {}

    public class Font : Object {
        public Material material;
    }

    public class Renderer : Component {
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
        public bool flipX;
    }

    public enum TextAnchor { MiddleCenter }

    public class TextMesh : Component {
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color32 color;
        public string text;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine("log: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application {
        public static bool quitRequested;

        /// <summary>
        /// This only prints and sets a flag; Unity's Quit would end the player.
        /// </summary>
        public static void Quit() {
            Console.WriteLine("quit");
            quitRequested = true;
        }
    }

    /// <summary>Reads Resources/&lt;folder&gt;/*.json beside the program once; later loads return the same assets.</summary>
    public static class Resources {
        static readonly Dictionary<string, Array> loaded = new Dictionary<string, Array>();

        public static T[] LoadAll<T>(string path) where T : Object {
            // A missing folder makes Directory.GetFiles throw, and every file is read as T,
            // whereas Unity returns an empty array and skips assets of other types.
            if (!loaded.TryGetValue(path, out Array assets)) {
                var options = new JsonSerializerOptions { IncludeFields = true };
                assets = loaded[path] = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f).Select(f => {
                    T asset = JsonSerializer.Deserialize<T>(File.ReadAllText(f), options);
                    asset.name = Path.GetFileNameWithoutExtension(f);
                    return asset;
                }).ToArray();
            }
            return (T[])assets;
        }
    }
}

// The host: registers the game's scenes, loads the first and plays it from commands typed on
// standard input, printing what a player would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    public static void Main() {
        Scenes.Register();
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
        SceneManager.LoadScene(0);
        Run(Console.In);
    }

    public static void Run(TextReader input) {
        string line;
        while (!Application.quitRequested && (line = input.ReadLine()) != null) Command(line);
    }

    public static void Command(string line) {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        string[] numbers = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0]) {
            case "":
                break;
            case "frames" when int.TryParse(arg, out int count):
                for (int i = 0; i < count && !Application.quitRequested; i++) Engine.Frame();
                break;
            case "hold" when Key(arg, out KeyCode key):
                Input.Set(key, true);
                break;
            case "release" when Key(arg, out KeyCode key):
                Input.Set(key, false);
                break;
            case "press" when Key(arg, out KeyCode key):
                Press(key);
                break;
            case "click" when arg == "":
                Press(KeyCode.Mouse0);
                break;
            case "mouse" when numbers.Length == 2 && float.TryParse(numbers[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    && float.TryParse(numbers[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Input.mousePosition = new Vector3(x, y);
                break;
            case "button" when FindButton(arg) is Button button:
                button.Click();
                break;
            case "load" when SceneIndex(arg) >= 0:
                Time.timeScale = 1;
                SceneManager.LoadScene(SceneIndex(arg));
                break;
            case "show" when arg == "":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    static bool Key(string name, out KeyCode key) {
        if (name == "mouse") name = nameof(KeyCode.Mouse0);
        return Enum.TryParse(name, true, out key) && !char.IsDigit(name[0]) && Enum.IsDefined(key);
    }

    static void Press(KeyCode key) {
        Input.Set(key, true);
        Engine.Frame();
        Input.Set(key, false);
    }

    public static Button FindButton(string name) =>
        Engine.Objects().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b && b.gameObject.activeInHierarchy && b.gameObject.name == name);

    static int SceneIndex(string scene) =>
        int.TryParse(scene, out int index) ? (index < SceneManager.scenes.Count ? index : -1) : SceneManager.scenes.FindIndex(s => s.name == scene);

    static string F(float value) => Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);

    /// <summary>Prints the active scene's active objects with their positions, texts, sprites and buttons, then the money.</summary>
    static void Show() {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject g in Engine.Objects().Where(g => g.activeInHierarchy && g.name != "Cell")) {
            Transform t = g.transform;
            string line = g.name + " (" + F(t.position.x) + ", " + F(t.position.y) + ")";
            Vector3 right = t.localRotation * Vector3.right;
            float angle = Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
            if (Math.Abs(angle) > 0.01f) line += " turned " + F(angle);
            if (t.localScale.x < 0) line += " mirrored";
            if (g.GetComponent<Camera>() is Camera camera) line += " size " + F(camera.orthographicSize);
            if (g.GetComponent<TMP_Text>() is TMP_Text text) line += " \"" + text.text + "\"";
            if (g.GetComponent<TextMesh>() is TextMesh mesh) line += " \"" + mesh.text + "\"";
            if (g.GetComponent<Image>()?.sprite is Sprite image) line += " sprite " + image.name;
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.sprite) line += " sprite " + sprite.sprite.name + (sprite.flipX ? " flipped" : "");
            if (g.GetComponent<Button>() is Button button) line += button.interactable ? " [button]" : " [button, off]";
            var cells = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.name == "Cell").ToList();
            if (cells.Count > 0) line += " tiles: " + string.Join(" ", cells.Select(c => c.GetComponent<SpriteRenderer>().sprite.name.Replace(' ', '_')));
            for (t = t.parent; t != null; t = t.parent) line = "  " + line;
            Console.WriteLine(line);
        }
        Console.WriteLine("money $" + MoneyManager.money);
    }
}

// Stand-in for the Unity engine, written for this project: scenes, which the host registers in
// build order, each as code that creates its objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name) => LoadScene(scenes.FindIndex(s => s.name == name));

        /// <summary>Asked for during a frame, the load happens at the frame's end.</summary>
        public static void LoadScene(int index) {
            if (Engine.inFrame) Engine.pendingScene = index;
            else Load(index);
        }

        internal static void Load(int index) {
            Console.WriteLine("scene: " + scenes[index].name);
            foreach (GameObject g in Engine.roots.Where(g => !g.keep).ToList()) Engine.DestroyNow(g);
            active = new Scene { buildIndex = index, name = scenes[index].name };
            scenes[index].build();
            Engine.FlushDestroys();
        }
    }
}

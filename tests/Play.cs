/*
 * Gives the tests one way to drive the game: scripts of host commands go to Program.Run, and
 * whatever the program writes to the console comes back as a string for assertions. Tests share
 * the engine's static state, so parallel runs are turned off for the assembly and Load resets that
 * state first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host's command loop and scenes, returning what the program printed.</summary>
static class Play {
    /// <summary>Loads a scene with no keys held, the cursor at the screen's centre and the given money, owning only the free weapon.</summary>
    public static string Load(string scene, int money = 0, params int[] weapons) {
        Scenes.Register();
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) Input.Set(key, false);
        Input.mousePosition = new Vector3(400, 300);
        MoneyManager.money = money;
        Inventory.ownedWeapons.Clear();
        Inventory.ownedWeapons.AddRange(weapons);
        Inventory.ownedEquipment.Clear();
        // Resources hands back the same cached Equipment objects on every call, so owned counts
        // from an earlier test would otherwise remain.
        foreach (Equipment equipment in Resources.LoadAll<Equipment>("Equipment")) equipment.owned = 0;
        Application.quitRequested = false;
        return Run("load " + scene, "frames 3");
    }

    public static string Run(params string[] lines) => Capture(() => Program.Run(new StringReader(string.Join("\n", lines))));

    /// <summary>
    /// The console is restored in finally, so a failing action does not leave later output
    /// captured.
    /// </summary>
    public static string Capture(Action action) {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// For example, the line "scene: Shop" with the start "scene: " yields "Shop"; lines without
    /// the prefix are dropped.
    /// </summary>
    public static string[] Lines(string output, string start) => output.Split('\n').Where(l => l.StartsWith(start)).Select(l => l.Substring(start.Length)).ToArray();

    public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    public static int Count(string name) => Engine.Objects().Count(g => g.activeInHierarchy && g.name == name);
    public static string Text(string name) => Find(name).GetComponent<TMPro.TMP_Text>().text;
    public static Vector3 At(string name) => Find(name).transform.position;
    public static void Put(string name, float x) => Find(name).transform.position = new Vector3(x, 0.5f);
}

/*
 * Runs the menus through the host: the command loop's start and its answer to unknown input,
 * buttons that load scenes by name and by index, pause and back keys, and the music object that
 * outlives scene loads.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
    [Fact]
    public void StartLoadsTheMainMenuAndAnswersAMistypedCommand() {
        // Main reads commands from standard input until it ends, so two lines are queued: one
        // unknown, then show.
        Console.SetIn(new StringReader("jump around\nshow\n"));
        string output = Play.Capture(Program.Main);
        Assert.StartsWith("scene: Main Menu\nunknown command: jump around\nscene Main Menu\n", output);
        Assert.Contains("  Play (0, 0) [button]\n", output);
    }

    [Fact]
    public void ButtonsLoadScenesByNameAndIndexGoBackRestartAndQuit() {
        Play.Load("Main Menu");
        string output = Play.Run("button Shop", "button Back", "button Credits", "press Escape", "button Play", "frames 2",
            "press Escape", "button Restart", "load 0", "button Exit", "show");
        // Escape in Level 1 pauses rather than loading, so Restart's reload is the second Level 1
        // and load 0 brings back Main Menu.
        Assert.Equal(new[] { "Shop", "Main Menu", "Credits", "Main Menu", "Level 1", "Level 1", "Main Menu" }, Play.Lines(output, "scene: "));
        // The show after Exit adds nothing, so the output still ends with quit.
        Assert.EndsWith("quit\n", output);
    }

    [Fact]
    public void LastLevelDoesNothingInTheFirstSceneAndEveryLoadClearsPause() {
        Play.Load("Main Menu");
        Assert.Equal("", Play.Capture(LevelManager.instance.LoadLastLevel));
        Play.Load("Level 1");
        Play.Run("press Escape");
        Assert.Equal(0, Time.timeScale);
        Play.Run("button Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.gamePaused);
    }

    [Fact]
    public void MusicPlaysItsTracksInTurnAndOnePlayerLivesOn() {
        Play.Load("Main Menu");
        GameObject music = Play.Find("MusicManager");
        string output = Play.Run("frames 14000");
        Assert.Contains("sound: track 1\nsound: track 2\n", output);
        Assert.Contains("sound: track 2\nsound: track 1\n", output);
        Play.Run("load Shop", "load Main Menu", "frames 1");
        Assert.Equal(1, Play.Count("MusicManager"));
        Assert.Same(music, Play.Find("MusicManager"));
    }
}

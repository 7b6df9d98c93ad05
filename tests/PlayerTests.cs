/*
 * Checks the player in Level 1 through host commands: walking and jumping, facing and aiming at
 * the cursor, dying on the death collider or an enemy, reaching the level end, pausing, and the
 * camera's follow. Player and Angle read live scene objects, so they must be called after
 * Play.Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests {
    static Transform Player => Play.Find("Player").transform;
    /// <summary>
    /// Gives the angle of the transform's right axis in degrees; a right axis of (0.71, 0.71) gives
    /// 45.
    /// </summary>
    static float Angle(Transform t) => Mathf.Atan2(t.right.y, t.right.x) * Mathf.Rad2Deg;

    [Fact]
    public void ADPushThePlayerHalfAsHardInTheAirAndSpaceJumpsOnlyFromTheGround() {
        Play.Load("Level 1");
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        Play.Run("hold D", "frames 50", "release D");
        Assert.Equal(5, body.velocity.x, 2);
        Assert.True(Player.position.x > 2);
        // The second Space comes while the player is in the air, so only one jump sound may
        // appear; A held in the air then leaves x velocity at 2.5, half the 5 reached on the
        // ground.
        string output = Play.Run("press Space", "frames 5", "press Space", "hold A", "frames 50", "release A");
        Assert.Single(Play.Lines(output, "sound: jump"));
        Assert.Equal(5, body.velocity.y, 2);
        Assert.Equal(2.5f, body.velocity.x, 2);
    }

    [Fact]
    public void ThePlayerFacesTheCursorAndTheHolderMirrorsAndTurnsToIt() {
        Play.Load("Level 1");
        Transform holder = Play.Find("WeaponHolder").transform;
        Play.Run("mouse 700 510", "frames 1");
        Assert.Equal(45, Angle(holder), 1);
        Play.Run("mouse 100 510", "frames 1");
        Assert.False(Player.GetComponent<Player>().facingRight);
        Assert.True(Play.Find("Face").GetComponent<SpriteRenderer>().flipX);
        // Facing left mirrors the holder with x scale -1, so a right axis at -45 degrees has its
        // mirrored side pointing at 135, toward the cursor up and to the left.
        Assert.Equal(-1, holder.localScale.x);
        Assert.Equal(-45, Angle(holder), 1);
    }

    [Fact]
    public void WalkingIntoTheDeathColliderKillsThePlayerAndEscapeGoesToTheMenu() {
        Play.Load("Level 1");
        string output = Play.Run("hold A", "frames 150", "release A");
        Assert.Contains("sound: death\n", output);
        Assert.Null(Play.Find("Player"));
        Assert.NotNull(Play.Find("Death Particles(Clone)"));
        Assert.NotNull(Play.Find("Death Screen"));
        Assert.True(GameManager.gameEnded);
        Assert.Equal(new[] { "Main Menu" }, Play.Lines(Play.Run("press Escape"), "scene: "));
    }

    [Fact]
    public void TouchingAnEnemyKillsAndEscapeThenGoesToTheMenuRatherThanPausing() {
        Play.Load("Level 1");
        // Placing the player 0.9 away overlaps two boxes that keep the default 1 by 1 Collider2D
        // size, since 2 × 0.9 = 1.8 is under 1 + 1.
        Play.Put("Player", Play.At("Enemy").x - 0.9f);
        Assert.Contains("sound: death\n", Play.Run("frames 1"));
        string output = Play.Run("press Escape");
        Assert.Null(Play.Find("Pause Screen"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "Main Menu" }, Play.Lines(output, "scene: "));
    }

    [Fact]
    public void ReachingTheLevelEndPlaysItsAnimationShowsItsScreenAndEscapeGoesToTheMenu() {
        Play.Load("Level 1");
        Play.Put("Player", 43.5f);
        Assert.Equal("animation: Level End EndReached\n", Play.Run("frames 1"));
        Assert.NotNull(Play.Find("Level End Screen"));
        Assert.Equal(new[] { "Main Menu" }, Play.Lines(Play.Run("press Escape"), "scene: "));
    }

    [Fact]
    public void EscapePausesTheLevelAndTheOtherEscapeResumesIt() {
        Play.Load("Level 1");
        Play.Run("press Escape", "hold D", "frames 20");
        Assert.NotNull(Play.Find("Pause Screen"));
        Assert.Equal(0, Time.timeScale);
        // While the game is paused, holding D for 20 frames leaves the player at its start x of 0,
        // and a click prints nothing.
        Assert.Equal(0, Player.position.x);
        Assert.Equal("", Play.Run("mouse 700 510", "click", "frames 1"));
        Play.Run("release D", "press Escape");
        Assert.Null(Play.Find("Pause Screen"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.gamePaused);
    }

    [Fact]
    public void TheCameraFollowsOnlyAPlayerMoreThanFlexibilityPlusTenAway() {
        Play.Load("Level 1");
        Play.Put("Player", 4);
        Play.Run("frames 20");
        Assert.Equal(0, Camera.main.transform.position.x);
        Play.Put("Player", 10);
        Play.Run("frames 20");
        Assert.InRange(Camera.main.transform.position.x, 1, 3);
    }
}

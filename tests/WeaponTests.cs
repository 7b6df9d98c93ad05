/*
 * Checks weapons in Level 1: switching by number keys, the sniper's zoom, single and automatic
 * fire, magazines and reloads, shotgun pellets, and bullet direction and range. Weapon ids passed
 * to Play.Load choose the owned weapons, and Bullets lists the children of the Junk object, which
 * is where fired bullets appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests {
    static Transform[] Bullets => Enumerable.Range(0, Play.Find("Junk").transform.childCount).Select(Play.Find("Junk").transform.GetChild).ToArray();
    /// <summary>
    /// Gives the direction of v in degrees from +x, so (1, 1) gives 45 and (-1, 1) gives 135.
    /// </summary>
    static float Heading(Vector3 v) => Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;

    [Fact]
    public void NumberKeysSwitchWeaponsAndAZoomWeaponZoomsTheCameraOutUntilLeft() {
        Play.Load("Level 1", 0, 0, 2);
        Assert.NotNull(Play.Find("Pistol(Clone)"));
        Play.Run("press Alpha2", "frames 100");
        Assert.Null(Play.Find("Pistol(Clone)"));
        Assert.NotNull(Play.Find("Sniper(Clone)"));
        Assert.True(Camera.main.orthographicSize > 7);
        Play.Run("press Alpha1", "frames 100");
        Assert.NotNull(Play.Find("Pistol(Clone)"));
        Assert.True(Camera.main.orthographicSize < 5.1f);
    }

    [Fact]
    public void AKeyPastTheOwnedCountPicksTheLastWeaponButNotDuringAReload() {
        Play.Load("Level 1", 0, 0, 3);
        // With ids 0 and 3 owned, Alpha4 is past the count of two and picks the shotgun, but the
        // reload begun by R keeps the pistol.
        Play.Run("mouse 700 510", "click", "press R", "press Alpha4");
        Assert.NotNull(Play.Find("Pistol(Clone)"));
        Play.Run("frames 50", "press Alpha4");
        Assert.NotNull(Play.Find("Shotgun(Clone)"));
    }

    [Fact]
    public void EachClickFiresOneRoundAndAnEmptyMagazineReloadsWithTheLabelShown() {
        Play.Load("Level 1");
        Play.Run("mouse 700 510");
        // Eight clicks 20 frames apart each fire one pistol round, so the ninth click only
        // reloads.
        string output = string.Concat(Enumerable.Range(0, 8).Select(i => Play.Run("click", "frames 20")));
        Assert.Equal(8, Play.Lines(output, "sound: pistol shot").Length);
        Assert.Equal("sound: reload\n", Play.Run("click", "frames 1"));
        Assert.NotNull(Play.Find("Reloading..."));
        Play.Run("frames 55");
        Assert.Null(Play.Find("Reloading..."));
        Assert.Equal("sound: pistol shot\n", Play.Run("click"));
    }

    [Fact]
    public void RWithAFullMagazineDoesNothing() {
        Play.Load("Level 1");
        Assert.Equal("", Play.Run("press R", "frames 1"));
        Assert.Null(Play.Find("Reloading..."));
    }

    [Fact]
    public void AnAutomaticWeaponFiresWhileHeldButNoFasterThanItsDelay() {
        Play.Load("Level 1", 0, 1);
        string output = Play.Run("mouse 700 510", "hold mouse", "frames 50", "release mouse");
        // The rifle's shop text lists a fire rate of 0.1; holding the button for 50 frames must
        // give 8 to 10 shots, about one every five frames.
        Assert.InRange(Play.Lines(output, "sound: rifle shot").Length, 8, 10);
    }

    [Fact]
    public void AShotgunShellSpendsOneRoundPlaysOnceAndSendsPelletsApart() {
        Play.Load("Level 1", 0, 3);
        Assert.Equal("sound: shotgun shot\n", Play.Run("mouse 700 270", "click", "frames 10"));
        Assert.Equal(5, Bullets.Length);
        Assert.True(Bullets.Max(b => b.position.y) - Bullets.Min(b => b.position.y) > 0.8f);
        string output = string.Concat(Enumerable.Range(0, 6).Select(i => Play.Run("frames 40", "click")));
        // Counting the first shot, six of the seven clicks fire and one reloads, and each shell
        // counts as one round though it sends five pellets.
        Assert.Equal(5, Play.Lines(output, "sound: shotgun shot").Length);
        Assert.Single(Play.Lines(output, "sound: reload"));
    }

    [Fact]
    public void BulletsFlyTowardTheCursorWhicheverWayThePlayerFaces() {
        Play.Load("Level 1");
        Play.Run("mouse 700 510", "click", "frames 10");
        Assert.Equal(45, Heading(Bullets[0].position - Play.At("WeaponHolder")), 1);
        Play.Run("frames 50", "mouse 100 510", "frames 1", "click", "frames 10");
        Assert.Equal(135, Heading(Bullets[0].position - Play.At("WeaponHolder")), 1);
    }

    [Fact]
    public void BulletsVanishPastTheirRangeAndOnTheGroundWithAHitSound() {
        Play.Load("Level 1");
        Play.Run("mouse 700 510", "click", "frames 45");
        // 45 frames after firing the bullet is still flying; 10 frames later it is gone, and a
        // shot aimed low at 700, 100 hits the ground with a sound.
        Assert.Single(Bullets);
        Play.Run("frames 10");
        Assert.Empty(Bullets);
        Assert.Contains("sound: ground hit\n", Play.Run("mouse 700 100", "frames 1", "click", "frames 10"));
        Assert.Empty(Bullets);
    }
}

/*
 * Plays Level 1 through the Play helper and checks the enemy and the chest: hits with their
 * popups, death and its pay, the patrol and chase, and a chest that opens only once. Each test
 * starts from Play.Load, which resets money and owned items before the scene loads.
 */
using UnityEngine;
using Xunit;

public class EnemyTests {
    [Fact]
    public void HitsShowTheDamageNearTheEnemyAndAtZeroHealthItDiesAndPays() {
        Play.Load("Level 1");
        GameObject enemy = Play.Find("Enemy");
        // At the Camera class's default orthographic size of 5 the screen has 60 pixels per unit,
        // so this cursor sits 5 units right of and 1.5 units below the camera centre.
        string output = Play.Run("mouse 700 210", "click", "frames 50");
        Assert.Contains("sound: enemy hit", output);
        Assert.Equal("25", Play.Text("Damage"));
        Vector3 screen = Camera.main.WorldToScreenPoint(enemy.transform.position);
        // The popup's x is compared directly with the enemy's screen x, so it is read as pixels;
        // 60 pixels is one world unit at size 5.
        Assert.InRange(Play.At("Popup Text(Clone)").x - screen.x, -60, 60);
        Play.Run("click", "frames 50", "click", "frames 50", "click", "frames 50");
        Assert.False(enemy);
        Assert.Equal(4, Play.Count("Popup Text(Clone)"));
        Assert.Equal(5, MoneyManager.money);
    }

    [Fact]
    public void EnemiesPatrolBetweenWaypointsChaseANearPlayerAndGoBackWhenItGetsAway() {
        Play.Load("Level 1");
        Transform enemy = Play.Find("Enemy").transform;
        float min = 99, max = -99;
        for (int i = 0; i < 500; i++) {
            Play.Run("frames 1");
            (min, max) = (System.Math.Min(min, enemy.position.x), System.Math.Max(max, enemy.position.x));
        }
        Assert.InRange(min, 11.5f, 12.5f);
        Assert.InRange(max, 17.5f, 18.5f);
        Play.Put("Player", 21);
        for (int i = 0; i < 500 && enemy.position.x < 19; i++) Play.Run("frames 1");
        Assert.True(enemy.position.x >= 19);
        Play.Put("Player", 40);
        Play.Run("frames 50");
        Assert.True(enemy.position.x < 18.5f);
    }

    [Fact]
    public void TouchingTheChestOpensItOncePaysAndRemovesItThreeSecondsLater() {
        Play.Load("Level 1");
        Play.Put("Player", 7.5f);
        Assert.Equal("sound: chest open\nanimation: Money GetMoney\n", Play.Run("frames 1"));
        Assert.Null(Play.Find("Lid"));
        Play.Put("Player", 5);
        Play.Run("frames 1");
        Play.Put("Player", 7.5f);
        // Walking away and back after the chest opens must not open it again; 141 frames after
        // opening it is still there, and 10 frames later it is gone.
        Assert.DoesNotContain("chest", Play.Run("frames 140"));
        Assert.NotNull(Play.Find("Chest"));
        Play.Run("frames 10");
        Assert.Null(Play.Find("Chest"));
        Assert.Equal(250, MoneyManager.money);
    }
}

/*
 * Checks scenery: falling confetti in Credits, Level 1 floor tiles that keep their sprites from
 * load to load, the weighted random tile's odds, and the text benchmark's two kinds of text
 * objects.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class SceneryTests {
    [Fact]
    public void ConfettiFallsFromAboveTheScreenAtTheSpawnRateAndGoesAfterAMinute() {
        Play.Load("Credits");
        Transform confetti = Play.Find("Confetti").transform;
        Play.Run("frames 47");
        Assert.InRange(confetti.childCount, 7, 8);
        Transform first = confetti.GetChild(0);
        // After 47 frames the oldest piece has fallen a little below 700, while the newest is
        // still at 700 to zero decimals.
        Assert.InRange(first.position.y, 690, 699);
        Assert.Equal(700, confetti.GetChild(confetti.childCount - 1).position.y, 0);
        Play.Run("frames 2960");
        Assert.False(first);
        Assert.InRange(confetti.childCount, 370, 380);
    }

    [Fact]
    public void EachCellKeepsItsSpriteAndWeightedTilesPickInProportion() {
        Play.Load("Level 1");
        string floor = Play.Run("show").Split('\n').First(l => l.StartsWith("Floor"));
        Play.Load("Level 1");
        // The Floor line of show must match after a fresh load, so the sprites chosen for the
        // cells repeat exactly.
        Assert.Equal(floor, Play.Run("show").Split('\n').First(l => l.StartsWith("Floor")));
        Sprite first = new Sprite(), second = new Sprite();
        // Weights 1 and 3 should give the second sprite 3/4 of 4000 cells, 3000, and the range
        // allows 120 either way.
        WeightedRandomTile tile = new WeightedRandomTile {
            Sprites = new[] { new WeightedSprite { Sprite = first, Weight = 1 }, new WeightedSprite { Sprite = second, Weight = 3 } }
        };
        int seconds = 0;
        for (int x = 0; x < 4000; x++) {
            TileData data = new TileData();
            tile.GetTileData(new Vector3Int(x, 0, 0), new ITilemap(), ref data);
            if (data.sprite == second) seconds++;
        }
        Assert.InRange(seconds, 2880, 3120);
    }

    [Fact]
    public void TheBenchmarkSpawnsTextMeshProOrLegacyTextObjectsShowingAnAt() {
        Play.Load("Text Benchmark");
        // Where(t => t) keeps only objects that have the component, using the Unity-style
        // conversion of a component to bool.
        var modern = Engine.Objects().Select(g => g.GetComponent<TextMeshPro>()).Where(t => t).ToList();
        var legacy = Engine.Objects().Select(g => g.GetComponent<TextMesh>()).Where(t => t).ToList();
        Assert.Equal(12, modern.Count);
        Assert.Equal(12, legacy.Count);
        Assert.All(modern, t => Assert.Equal("@", t.text));
        Assert.All(legacy, t => Assert.Equal(("@", "placeholder font"), (t.text, t.font.name)));
        Assert.All(legacy, t => Assert.Same(t.font.material, t.GetComponent<Renderer>().sharedMaterial));
    }
}

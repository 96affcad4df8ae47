/*
 * Checks the start screen, the world and level selection, and the world hub. It runs each scene in
 * a Host, sometimes after writing world and level records into its data folder, and matches
 * printed lines in order. One test instead builds a CanvasSelectLevel in-process and checks the
 * anchors of its level grid for seven and three levels. Some tests run twice on one Host, so the
 * second run reads what the first saved.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Each search starts at the index where the previous part was found, not after it.
    /// </summary>
    static void InOrder(string output, params string[] parts)
    {
        int at = 0;
        foreach (string part in parts) Assert.True((at = output.IndexOf(part, at)) >= 0, part);
    }

    // "1_2=3,2 2=1": world_1_level_2.dat holds 3 stars and status 2, world_2.dat status 1.
    static void Lay(Host host, string records)
    {
        // Records are split on spaces and empty entries are dropped, so "" writes no file.
        foreach (string record in records.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = record.Split('=');
            // "1_2" names world_1_level_2 and "2" names world_2.
            string name = kv[0].Contains('_') ? "world_" + kv[0].Replace("_", "_level_") : "world_" + kv[0];
            // Each value becomes BitConverter's 4 bytes, so "3,2" writes 8 bytes: 3 stars, then
            // status 2.
            File.WriteAllBytes(Path.Combine(host.DataDir, name + ".dat"), kv[1].Split(',').SelectMany(v => BitConverter.GetBytes(int.Parse(v))).ToArray());
        }
    }

    [Fact]
    public void StartScreenTapOnTheCloudGoesToSelectAndTheButtonToTheHub()
    {
        using var host = new Host();
        string output = host.Run("start_game", "wait 1.2;tap 10 10;wait 4.5;where Robot;tap 960 540;wait 5");
        Assert.DoesNotContain("error:", output);
        InOrder(output, "[analytics] screen_welcome", "[audio] play audioSourceStartGame", "\nGAME\n", "oneshot audioSourceBallApparition",
            "[where] Robot", "oneshot audioSourceStartGameButton", "\nLOADING\n", "[scene] select_level");
        // A second run on the same Host clicks buttonStart and lands on the world_1 hub.
        Assert.Contains("[scene] world_1", host.Run("start_game", "wait 0.1;click buttonStart;wait 2"));
    }

    [Fact]
    public void SelectScreenOpensWorldOneAndItsFirstLevel()
    {
        using var host = new Host();
        // The locked World 2 popup closes with buttonCenter. World 1's levels show next, then the
        // locked level 2 popup, and level 1 loads.
        string output = host.Run("select_level", "wait 1;click UIWorld2;wait 1.2;screen;click buttonCenter;wait 1;click UIWorld1;wait 2.5;screen;" +
            "click UILevel(Clone) 2;wait 1.2;screen;click buttonCenter;wait 1;click UILevel(Clone) 1;wait 2");
        Assert.DoesNotContain("error:", output);
        InOrder(output, "[analytics] screen_select_level", "textTitle: World locked", "textMessage: Win 6 stars in World 1 to unlock this world.",
            "[analytics] world_clicked world_number=1 world_name=World 1", "textTitle: 1", "imageLock: [lock]", "textTitle: 3", "World_1: (decor_world_1)",
            "textMessage: Finish the previous level to unlock this level.", "\nLOADING\n", "[scene] level_1-1");
        // Opening level 1 wrote status 2 into its record.
        Assert.Equal(2, File.ReadAllBytes(Path.Combine(host.DataDir, "world_1_level_1.dat"))[4]);
        Assert.Contains("select_world=1", host.Prefs);
        // The saved select_world reopens world 1's levels. One Back returns to the world list and
        // a second loads start_game, which removes the pref.
        output = host.Run("select_level", "wait 2;screen;click buttonBack;wait 2;screen;click buttonBack;wait 2");
        InOrder(output, "World_1: (decor_world_1)", "imagePhoto: [world_1]", "\nLOADING\n", "[scene] start_game");
        Assert.DoesNotContain("select_world", host.Prefs);
    }

    [Fact]
    public void HubGatesFollowTheirLevelsAndAnOpenGateLoadsItsScene()
    {
        using var host = new Host();
        // Levels 1 and 2 have status 2 (level 1 with 3 stars); level 3 has status 1.
        Lay(host, "1_1=3,2 1_2=0,2 1_3=0,1");
        // Gate 3 is entered first but gives no GAME_WIN, so the output splits into two parts. Only
        // gate 1 wins and loads level_1-1, with no interstitial.
        string output = host.Run("world_1", "wait 1;screen;enter GateLevel_3/GateWorld;enter GateLevel_1/GateWorld;wait 2");
        Assert.DoesNotContain("error:", output);
        InOrder(output, "GateMesh: (default_green)", "textLevelNumber: 1", "star3: [star_on]", "GateMesh: (default_blue)", "star1: [star_off]",
            "ImageLevelNumber: 2", "GateMesh: (default_red)", "GateMesh: (default_green)", "\nGAME_WIN\n", "\nLOADING\n", "[scene] level_1-1");
        Assert.Equal(2, output.Split("\nGAME_WIN\n").Length);
        Assert.DoesNotContain("[ads] interstitial opening", output);
        // The world gate, unlike a level gate, shows an interstitial before loading level_2-0.
        InOrder(host.Run("world_1", "wait 1;enter GateWorld_2/GateWorld;wait 2"), "\nGAME_WIN\n", "[ads] interstitial closed", "[scene] level_2-0");
    }

    [Theory]
    [InlineData("", "lock1")]
    [InlineData("1_1=3,2 1_2=3,2", "lock2")]
    [InlineData("1_1=3,2 1_2=2,2", "lock1")]
    [InlineData("2=2", null)]
    [InlineData("2=1", "lock2")]
    [InlineData("2=2,0", "lock1")]
    public void WorldTwoOpensWithWorldOneStarsOrItsSavedState(string records, string lockSprite)
    {
        using var host = new Host();
        Lay(host, records);
        string[] lines = host.Run("select_level", "wait 1;screen").Split('\n');
        // The line right after world 2's photo is either its lock sprite or, when open, its star
        // count.
        string next = lines[Array.IndexOf(lines, "[screen] imagePhoto: [world_2]") + 1];
        // 6 stars in world 1 give lock2 where 5 give lock1. A world_2 record "2" opens it, "2=1"
        // gives lock2 and "2,0" gives lock1.
        Assert.Equal(lockSprite == null ? "[screen] textNbStars: 0/9" : $"[screen] imageLock: [{lockSprite}]", next);
    }

    [Theory]
    [InlineData("", "2,0,0")]
    [InlineData("1_1=1,2", "2,2,0")]
    [InlineData("1_2=0,2", "2,2,0")]
    [InlineData("1_3=0,1", "2,0,2")]
    public void SelectScreenOpensTheLevelsThatMayOpen(string records, string statuses)
    {
        using var host = new Host();
        Lay(host, records);
        // With select_world=1 the screen opens directly on world 1's levels.
        File.WriteAllText(Path.Combine(host.DataDir, "PlayerPrefs.txt"), "select_world=1\n");
        string output = host.Run("select_level", "wait 3;screen");
        Assert.DoesNotContain("error:", output);
        var saved = Enumerable.Range(1, 3).Select(l => Path.Combine(host.DataDir, $"world_1_level_{l}.dat"))
            .Select(f => File.Exists(f) ? File.ReadAllBytes(f)[4] : 0);
        Assert.Equal(statuses, string.Join(",", saved));
        // Each level left at status 0 shows one lock. For "1_3=0,1" level 1 opens and level 3 goes
        // from 1 to 2, while level 2 stays at 0 with one lock.
        Assert.Equal(statuses.Split(',').Count(s => s == "0"), output.Split("imageLock: [lock]").Length - 1);
    }

    [Fact]
    public void LevelGridHasFiveARowCentredAndIsRebuiltEachTime()
    {
        LocalizationManager.GetInstance().Initialize("en");
        // World 99 has n levels numbered 1 to n.
        World Make(int levels) => new World(new WorldData { number = 99, levels = Enumerable.Range(1, levels).Select(n => new LevelData { number = n, name = "" }).ToArray() });
        var item = new GameObject("UILevel", typeof(RectTransform));
        item.AddComponent<Animator>();
        var ui = item.AddComponent<UILevel>();
        T Part<T>() where T : Component { var g = new GameObject("part", typeof(RectTransform)); g.transform.SetParent(item.transform, false); return g.AddComponent<T>(); }
        (ui.textTitle, ui.imageLock, ui.imageBlackBackground) = (Part<TextMeshProUGUI>(), Part<Image>(), Part<Image>());
        (ui.imageStar1, ui.imageStar2, ui.imageStar3) = (Part<Image>(), Part<Image>(), Part<Image>());
        var root = new GameObject("CanvasSelectLevel", typeof(RectTransform));
        root.AddComponent<Animator>();
        var canvas = root.AddComponent<CanvasSelectLevel>();
        canvas.blackBackground = new GameObject("blackBackground");
        canvas.scrollbarLevelsContent = new GameObject("content", typeof(RectTransform));
        canvas.prefabUILevel = Engine.Prefab(item);
        var content = canvas.scrollbarLevelsContent.transform;
        RectTransform[] Show(World world)
        {
            // selectedWorld is private, so it is set through reflection.
            typeof(CanvasSelectLevel).GetField("selectedWorld", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(canvas, world);
            Engine.Step();
            canvas.ShowLevels();
            Engine.Step();
            // One child per level after each ShowLevels, so the second call rebuilds the grid
            // rather than adding to it.
            Assert.Equal(world.levels.Count, content.childCount);
            return Enumerable.Range(0, content.childCount).Select(i => (RectTransform)content.GetChild(i)).ToArray();
        }
        var r = Show(Make(7));
        Assert.Equal("7", content.GetChild(6).GetComponent<UILevel>().textTitle.text);
        // The first row of five is centred: its left edge and its fifth item's right edge add up
        // to 1.
        Assert.Equal(1f, r[0].anchorMin.x + r[4].anchorMax.x, 4);
        // The two-item second row is centred the same way.
        Assert.Equal(1f, r[5].anchorMin.x + r[6].anchorMax.x, 4);
        // Items in a row are 0.05 apart, and the first row's bottom sits at 0.55.
        Assert.Equal(0.05f, r[1].anchorMin.x - r[0].anchorMax.x, 4);
        Assert.Equal(0.55f, r[3].anchorMin.y, 4);
        // Rows are 0.1 apart: row one's bottom minus row two's top.
        Assert.Equal(0.1f, r[0].anchorMin.y - r[6].anchorMax.y, 4);
        r = Show(Make(3));
        // Three levels form one row, centred both ways.
        Assert.Equal(1f, r[0].anchorMin.x + r[2].anchorMax.x, 4);
        Assert.Equal(1f, r[1].anchorMin.y + r[1].anchorMax.y, 4);
        foreach (var g in new[] { root, canvas.blackBackground, canvas.scrollbarLevelsContent }) UnityEngine.Object.Destroy(g);
    }
}

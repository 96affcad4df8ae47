/*
 * Runs the game through Host with a scene name and a script of steps, then checks the returned
 * output and the files left in host.DataDir and host.Prefs. The tests cover how the data version
 * is saved, how older per-level star keys move into world and level records, which settings get
 * written, and how texts fall back. Each test uses its own Host inside a using block, except the
 * last, which calls LocalizationManager directly.
 */
using Xunit;

public class SavedDataTests
{
    [Fact]
    public void FreshInstallSavesTheDataVersionOnce()
    {
        using var host = new Host();
        // The first run finds no saved version, reported as 0, and writes 103. The second run on
        // the same host must report the data as current, so the version is written only once.
        string first = host.Run("start_game", "wait 1");
        Assert.Contains("Application Version : 103", first);
        Assert.Contains("Data Version : 0", first);
        Assert.Contains("data_version=103", host.Prefs);
        Assert.Contains("Data up to date", host.Run("start_game", "wait 1"));
    }

    [Fact]
    public void OlderInstallStarsMoveIntoWorldOneUpToTheFirstLevelWithoutStars()
    {
        using var host = new Host();
        // Levels 1 and 2 have stars but level 3 has none, so moving stops at level 3 and the level
        // 4 key stays in the prefs untouched.
        File.WriteAllText(Path.Combine(host.DataDir, "PlayerPrefs.txt"), "level_1_starsWin=3\nlevel_2_starsWin=2\nlevel_4_starsWin=1\n");
        string output = host.Run("select_level", "wait 3;screen");
        Assert.DoesNotContain("error:", output);
        // The first byte of world_1.dat is 2, one for each of the two levels moved.
        Assert.Equal(2, File.ReadAllBytes(Path.Combine(host.DataDir, "world_1.dat"))[0]);
        Assert.Equal(3, File.ReadAllBytes(Path.Combine(host.DataDir, "world_1_level_1.dat"))[0]);
        Assert.Equal(2, File.ReadAllBytes(Path.Combine(host.DataDir, "world_1_level_2.dat"))[0]);
        Assert.DoesNotContain("level_1_starsWin", host.Prefs);
        Assert.DoesNotContain("level_2_starsWin", host.Prefs);
        Assert.Contains("level_4_starsWin=1", host.Prefs);
        Assert.Contains("data_version=103", host.Prefs);
        // 5/9 is 3+2 stars out of three levels at three stars each.
        Assert.Contains("[screen] textNbStars: 5/9", output);
    }

    [Fact]
    public void EachOldLevelNumberMapsToItsWorldAndLevel()
    {
        using var host = new Host();
        File.WriteAllLines(Path.Combine(host.DataDir, "PlayerPrefs.txt"),
            Enumerable.Range(1, 10).Select(i => $"level_{i}_starsWin={i % 3 + 1}"));
        host.Run("start_game", "wait 1");
        for (int i = 1; i <= 10; i++)
        {
            // Three levels go in each world, capped at world 4: i=7 gives world 3 level 1, and
            // i=10 gives (9/3+1)=4 and level 1.
            int world = Math.Min((i - 1) / 3 + 1, 4), level = (i - 1) % 3 + 1;
            byte[] record = File.ReadAllBytes(Path.Combine(host.DataDir, $"world_{world}_level_{level}.dat"));
            // For example, i=1 expects 1%3+1 = 2 stars.
            Assert.Equal(i % 3 + 1, record[0]);
        }
    }

    [Fact]
    public void SettingsDefaultsAreSavedWhenFirstReadAndKeptByThePausePopup()
    {
        using var host = new Host();
        // The pause popup is opened and closed so its settings are read, and afterward no sound
        // setting is expected in the prefs.
        string output = host.Run("level_1-1", "wait 12;click buttonPause;wait 1;click buttonPlay;wait 1");
        Assert.DoesNotContain("error:", output);
        string prefs = host.Prefs;
        foreach (string saved in new[] { "player_sensibility_sensor=1.5", "player_sensibility_ball=400", "player_sensibility_camera=10",
                     "player_gameplay=0", "player_inversion_camera=0" })
            Assert.Contains(saved, prefs);
        Assert.DoesNotContain("player_sound", prefs);
        Assert.Contains("[audio] play audioSourceMusic2", output);
        Assert.Contains("[audio] play audioSourceSpeedBall", output);
    }

    [Fact]
    public void ALanguageWithoutTextsFallsBackToEnglish()
    {
        using var host = new Host();
        // The German locale has no texts, so the title comes out in English while the reported
        // language code is still de.
        string output = host.Run("select_level", "wait 3;screen", "de_DE.UTF-8");
        Assert.Contains("Initialize with languageCode : de", output);
        Assert.Contains("[screen] textTitle: World 1", output);
    }

    [Fact]
    public void AKeyWithoutTextShowsAsTheKey()
    {
        var localization = new LocalizationManager();
        localization.Initialize("de");
        Assert.Equal("Pause", localization.Value("PopupPauseTitle"));
        // A key with no text comes back as the key wrapped in brackets.
        Assert.Equal("[NoSuchKey]", localization.Value("NoSuchKey"));
    }
}

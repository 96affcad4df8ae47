/*
 * Runs level_1-1 in a Host, with a PlayerPrefs.txt written first when a test gives one. It drives
 * pause, settings, sound buttons and tutorial colliders by commands. It checks the printed lines,
 * the prefs file and the level record left in the data folder. Tests that run twice on one Host
 * see in the second run the prefs the first run saved.
 */
using Xunit;

// Issues 7 (pause, settings, sound) and 8 (tutorials), in level_1-1 once GAME has come.
public class PauseAndTutorialTests
{
    /// <summary>
    /// The 10 s wait reaches GAME, and the 1 s wait lets the pause popup open.
    /// </summary>
    const string ToPause = "wait 10;click buttonPause;wait 1;";

    // Lays down PlayerPrefs.txt (lines separated by ';') when given, runs level_1-1.
    static string Run(Host host, string prefs, string commands)
    {
        // With null, the folder is left as it is, so an earlier run's prefs stay.
        if (prefs != null) File.WriteAllText(Path.Combine(host.DataDir, "PlayerPrefs.txt"), prefs.Replace(";", "\n") + "\n");
        string output = host.Run("level_1-1", commands);
        Assert.DoesNotContain("error:", output);
        return output;
    }

    /// <summary>
    /// Keeps only lines that start with the given prefix.
    /// </summary>
    static string[] Lines(string output, string start) => output.Split('\n').Where(l => l.StartsWith(start)).ToArray();

    [Fact]
    public void PauseFreezesTheBallAndSavesTheSettingsOnPlay()
    {
        using var host = new Host();
        // A record of 2 stars and status 2 for level 1, shown as 2/30 in the pause popup.
        File.WriteAllBytes(Path.Combine(host.DataDir, "world_1_level_1.dat"), BitConverter.GetBytes(2).Concat(BitConverter.GetBytes(2)).ToArray());
        // The ball is tilted to get it moving. Two positions 1 s apart while paused must match;
        // the one after Play must differ.
        string output = Run(host, null, "wait 10;tilt 0.1 0.1;wait 0.5;click buttonPause;where Ball;wait 1;where Ball;screen;" +
            "click buttonSettings;wait 1;click checkBoxTouch;set sliderBall 450;set sliderCamera 12;click checkBoxInversionCamera;" +
            "click buttonBack;wait 1;click buttonPlay;wait 1;where Ball");
        Assert.Contains("[screen] textTitleWorld: World 1 / Level 1-1", output);
        Assert.Contains("[screen] textTotalStars: 2/30", output);
        Assert.Contains("[screen] buttonPlay: [buttonPlay]", output);
        Assert.DoesNotContain("[screen] buttonPause:", output); // the canvas buttons hide while paused
        Assert.Contains("PAUSE\n", output);
        // Resuming passes through PRE_GAME before GAME.
        Assert.Contains("PRE_GAME\nGAME\n", output.Substring(output.IndexOf("PAUSE\n")));
        string[] where = Lines(output, "[where] Ball");
        Assert.Equal(where[0], where[1]);
        Assert.NotEqual(where[1], where[2]);
        string[] saved = { "player_gameplay=1", "player_sensibility_ball=450", "player_sensibility_camera=12", "player_inversion_camera=1" };
        foreach (string line in saved) Assert.Contains(line, host.Prefs);

        // A new run's popup shows them: Play saves them back unchanged, and the level runs by touch.
        output = Run(host, null, ToPause + "click buttonPlay;wait 1");
        // The second run reads the saved player_gameplay=1 and plays by touch.
        Assert.Contains("gameplay=touch", output);
        foreach (string line in saved) Assert.Contains(line, host.Prefs);
    }

    // OnValueChanged switches only to the checked box's gameplay, and only when it differs; the sensor
    // and touch boxes are radio boxes, so checking one unchecks the other.
    [Theory]
    [InlineData("player_gameplay=0", "checkBoxTouch;click checkBoxSensor", "player_gameplay=0")]
    [InlineData("player_gameplay=1", "checkBoxSensor", "player_gameplay=0")]
    [InlineData("player_gameplay=1", "checkBoxInversionCamera", "player_gameplay=1")]
    public void CheckedBoxSetsTheGameplay(string prefs, string box, string saved)
    {
        using var host = new Host();
        // Case one clicks touch and then sensor, so the gameplay stays 0. The inversion box leaves
        // the gameplay as it was.
        Run(host, prefs, ToPause + "click buttonSettings;wait 1;click " + box + ";click buttonBack;wait 1;click buttonPlay;wait 1");
        Assert.Contains(saved, host.Prefs);
    }

    [Fact]
    public void SoundButtonsStopAndRestartTheirSourcesAndSave()
    {
        using var host = new Host();
        // BumperGravity is entered so its sound is playing. Music is then clicked off, on and off
        // again, and ambient off and on.
        string output = Run(host, null, "wait 10;enter BumperGravity;click buttonPause;wait 1;click buttonSettings;wait 1;click buttonSoundMusic;screen;click buttonSoundMusic;" +
            "click buttonSoundAmbient;screen;click buttonSoundAmbient;click buttonSoundMusic");
        string sounds = string.Join("\n", Lines(output, "[audio] stop").Concat(Lines(output, "[audio] play")).Concat(Lines(output, "[screen] buttonSound")));
        foreach (string line in new[] { "stop audioSourceMusic2", "stop audioSourceAmbient", "stop audioSourceSpeedBall", "stop audioSourceBumperGravity",
            "buttonSoundMusic: [sound_music_off]", "buttonSoundAmbient: [sound_ambient_off]" })
            Assert.Contains(line, sounds);
        // Music2 plays twice, at the start and when switched back on. The speed sound also plays
        // twice, at the start and when ambient comes back.
        Assert.Equal(2, Lines(output, "[audio] play audioSourceMusic2").Length);
        Assert.Equal(2, Lines(output, "[audio] play audioSourceSpeedBall").Length);
        // Three music clicks end off; two ambient clicks end on.
        Assert.Contains("player_sound_music=0", host.Prefs);
        Assert.Contains("player_sound_ambient=1", host.Prefs);
    }

    // Music off: no music nor ambient; ambient off: no speed sound nor effects.
    [Theory]
    [InlineData("level_1-1", "", "play audioSourceMusic2,play audioSourceAmbient,play audioSourceSpeedBall,oneshot audioSourceBallApparition", "")]
    [InlineData("level_1-1", "player_sound_music=0", "play audioSourceSpeedBall,oneshot audioSourceBallApparition", "play audioSourceMusic2,play audioSourceAmbient")]
    [InlineData("level_1-1", "player_sound_ambient=0", "play audioSourceMusic2,play audioSourceAmbient", "play audioSourceSpeedBall,oneshot")]
    [InlineData("select_level", "", "play audioSourceStartGame", "")]
    [InlineData("select_level", "player_sound_music=0", "", "play audioSourceStartGame")]
    public void SoundsFollowTheSavedSetting(string scene, string prefs, string played, string silent)
    {
        using var host = new Host();
        // An empty prefs value still writes a file holding one newline.
        File.WriteAllText(Path.Combine(host.DataDir, "PlayerPrefs.txt"), prefs + "\n");
        string output = host.Run(scene, "wait 10;click buttonPause");
        foreach (string s in played.Split(',', StringSplitOptions.RemoveEmptyEntries)) Assert.Contains("[audio] " + s, output);
        foreach (string s in silent.Split(',', StringSplitOptions.RemoveEmptyEntries)) Assert.DoesNotContain("[audio] " + s, output);
    }

    // Tilted past the limit while paused, recalibrating makes the new tilt level: no Go popup on Play.
    [Fact]
    public void RecalibrateTakesThePresentTiltAsLevel()
    {
        using var host = new Host();
        // The tilt of 0.5 is past the threshold, but Recalibrate takes it as level.
        string output = Run(host, null, ToPause + "tilt 0.5 0.5;click buttonSettings;wait 1;click buttonRecalibrate;click buttonBack;wait 1;click buttonPlay;wait 1.5");
        Assert.DoesNotContain("Need recalibrate sensor", output);
        Assert.EndsWith("\nGAME\n", output);
    }

    [Fact]
    public void QuitAndReplayAskFirst()
    {
        using var host = new Host();
        // buttonRight cancels Quit and the game stays paused. The second Quit is confirmed with
        // buttonLeft and loads select_level.
        string output = Run(host, null, ToPause + "click buttonQuit;wait 1;screen;click buttonRight;wait 1;click buttonQuit;wait 1;click buttonLeft;wait 2");
        Assert.Contains("[screen] textTitle: Quit", output);
        Assert.DoesNotContain("\nGAME\n", output.Substring(output.IndexOf("textTitle: Quit")));
        Assert.Contains("LOADING\n[scene] select_level", output);
        // Replay asks with a Restart popup, and buttonLeft reloads the level.
        output = Run(host, null, ToPause + "click buttonReplay;wait 1;screen;click buttonLeft;wait 2");
        Assert.Contains("[screen] textTitle: Restart", output);
        Assert.Contains("LOADING\n[scene] level_1-1", output);
    }

    // Issue 8: each unviewed tip once, saved as viewed; then nothing opens; Help shows them again.
    [Fact]
    public void TutoColliderShowsItsUnviewedTipsOnce()
    {
        using var host = new Host();
        string output = Run(host, null, "wait 10;enter TutoCollider;wait 1;screen;click buttonNext;wait 1;screen;click buttonOk;wait 1;" +
            "exit TutoCollider;enter TutoCollider;wait 1;click buttonPause;wait 1;click buttonHelp;wait 1;click buttonOk;wait 1");
        // Opening a tip pauses the game before the tip is logged.
        Assert.Contains("PAUSE\n[analytics] tutorial_showed tip_number=1 tip_title=Tip 1\n[analytics] tutorial_1_showed", output);
        Assert.Contains("[screen] title: Tip 1\n[screen] content: Tutorial tip 1.\n[screen] image: [1]", output);
        Assert.Contains("[screen] image: [1]\n[screen] buttonNext: [buttonNext]\n", output);
        Assert.Contains("[screen] image: [2]\n[screen] buttonPrevious: [buttonPrevious]\n[screen] buttonOk: [buttonOk]\n", output);
        // Ok on the last tip closes it and GAME resumes.
        Assert.Contains("No popup visible, GAME() OK\nGAME\n", output);
        // Tips 1 and 2 show on the first entry, re-entry shows nothing, and Help shows one more.
        // The run ends with a popup still visible.
        Assert.Equal(3, Lines(output, "[analytics] tutorial_showed").Length);
        Assert.EndsWith("Popups visible, GAME() KO\n", output);
        Assert.Contains("tip_1_view=1", host.Prefs);
        Assert.Contains("tip_2_view=1", host.Prefs);
    }

    // Only tip_N_view=1 counts as viewed; the collider shows the unviewed ones, Help the viewed ones
    // (in the game's order, saving nothing); nothing opens outside GAME or with no tip to show.
    [Theory]
    [InlineData("tip_1_view=1;tip_2_view=5", "wait 10;enter TutoCollider;wait 1;click buttonNext;wait 1", "Tip 2", "tip_2_view=1")]
    [InlineData("tip_4_view=1;tip_15_view=1", ToPause + "click buttonHelp;wait 1;click buttonNext;wait 1", "Tip 15,Tip 4", "")]
    [InlineData("tip_1_view=1;tip_2_view=1", "wait 10;enter TutoCollider;wait 1", "", "")]
    [InlineData("", ToPause + "click buttonHelp;wait 1;enter TutoCollider;wait 1", "", "")]
    public void TipsShownFollowWhatIsViewed(string prefs, string commands, string titles, string saved)
    {
        using var host = new Host();
        string output = Run(host, prefs, commands);
        // Titles follow the order shown; the offset of 10 skips "tip_title=".
        Assert.Equal(titles, string.Join(",", Lines(output, "[analytics] tutorial_showed").Select(l => l.Substring(l.IndexOf("tip_title=") + 10))));
        Assert.Equal(saved, string.Join(",", Lines(host.Prefs, "tip_").Except(prefs.Split(';'))));
    }
}

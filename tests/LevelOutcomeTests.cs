// Issues 5 and 6 in level_1-1 (3 mini stars, 3 lives): checkpoints, falls, lives, game over, the back
// key; mini stars, the finish, the stars saved in world_1_level_1.dat.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test uses its own Host, so saved stars and lives never carry over between tests.
/// </summary>
public class LevelOutcomeTests
{
    // GAME has come; a fall: the ball meets the GameOverCollider and, 4 s later, plays again.
    const string Play = "wait 12;";
    /// <summary>
    /// The 4 s wait lets the respawn or the game over finish before the next command.
    /// </summary>
    const string Fall = "enter GameOverCollider;exit GameOverCollider;wait 4;";
    /// <summary>
    /// Enters the three mini stars of level_1-1 in order.
    /// </summary>
    const string AllStars = "enter Star1;enter Star2;enter Star3;";

    /// <summary>
    /// Escaping makes brackets and dots match literally. Matches are counted without overlap.
    /// </summary>
    static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

    /// <summary>
    /// The record holds two 4-byte integers. The tests read byte 0 as the stars and byte 4 as the
    /// status.
    /// </summary>
    static byte[] Record(Host host) => File.ReadAllBytes(Path.Combine(host.DataDir, "world_1_level_1.dat"));

    [Fact]
    public void CheckPointFallRespawnThenGameOverAndRetry()
    {
        using var host = new Host();
        // There are three falls: one right after CheckPoint2, one from Fall, and the last, which
        // ends the level. CheckPoint2 is entered twice, yet one checkpoint sound is expected.
        string output = host.Run("level_1-1", Play + "enter CheckPoint2;exit CheckPoint2;enter CheckPoint2;enter GameOverCollider;screen;"
            + "wait 2;where Ball;wait 2;exit GameOverCollider;" + Fall + "enter GameOverCollider;wait 1;screen;click buttonRetry;wait 1");
        Assert.DoesNotContain("error:", output);
        Assert.Equal(1, Count(output, "[audio] oneshot audioSourceCheckPoint"));
        Assert.Contains("[screen] textKO: x 2", output);
        // The respawn at CheckPoint2 puts the ball at z 60.
        Assert.Contains("[where] Ball 0.00 1.00 60.00 ", output);
        // Checks from the game-over event on, so the title and buttons come from the game-over
        // popup only.
        string gameOver = output.Substring(output.IndexOf("[analytics] level_game_over"));
        Assert.Contains("[screen] textTitle: Game over", gameOver);
        // Any of the four messages is accepted; the test does not fix which one appears.
        Assert.Matches(@"\[screen\] textMessage: (No lives left|The ball fell too often|So close|Practice makes perfect)", gameOver);
        Assert.Contains("[screen] textRetry: Retry\n[screen] buttonQuit: [buttonQuit]\n[screen] textQuit: Quit", gameOver);
        Assert.Contains("LOADING\n[scene] level_1-1", gameOver);
    }

    // The current checkpoint is the last one the ball entered during play; the respawn goes there.
    [Theory]
    [InlineData("enter CheckPoint2;enter CheckPoint1;", "0.00", 2)]
    [InlineData("click buttonPause;enter CheckPoint2;click buttonPlay;wait 1;", "0.00", 0)]
    public void RespawnAtTheCheckPointLastEnteredDuringPlay(string path, string z, int sounds)
    {
        using var host = new Host();
        // Case one: CheckPoint1 is entered last, so the respawn uses it, with two sounds. Case
        // two: CheckPoint2 is entered while paused, so it neither sounds nor becomes the respawn
        // point.
        string output = host.Run("level_1-1", Play + path + Fall + "where Ball");
        Assert.DoesNotContain("error:", output);
        Assert.Contains($"[where] Ball 0.00 1.00 {z} ", output);
        Assert.Equal(sounds, Count(output, "audioSourceCheckPoint"));
    }

    [Fact]
    public void EachFallTakesALifeAndTheLastEndsTheLevel()
    {
        using var host = new Host();
        // A screen before and after each of the three falls, then Quit on the game-over popup.
        string output = host.Run("level_1-1", Play + "screen;" + Fall + "screen;" + Fall + "screen;" + Fall + "screen;click buttonQuit;wait 1");
        Assert.DoesNotContain("error:", output);
        // Lives are read from each screen in order: 3, 2, 1, 0.
        Assert.Equal("3210", string.Concat(Regex.Matches(output, @"textKO: x (\d)").Select(m => m.Groups[1].Value)));
        Assert.Equal(3, Count(output, "DESTROY_BALL"));
        Assert.Equal(3, Count(output, "CREATE_BALL")); // the first ball and two respawns
        Assert.Equal(1, Count(output, "level_game_over"));
        // The third fall destroys the ball and no ball is created after it.
        Assert.True(output.LastIndexOf("CREATE_BALL") < output.LastIndexOf("DESTROY_BALL"));
        Assert.Contains("LOADING\n[scene] select_level", output);
    }

    [Fact]
    public void BackKeyAsksBeforeQuittingOnlyDuringGame()
    {
        using var host = new Host();
        // Escape while paused brings no Quit popup, so only one Quit title appears. Escape in GAME
        // does bring it. buttonRight closes it and resumes GAME; on the second popup, buttonLeft
        // quits and nothing more prints.
        string output = host.Run("level_1-1", Play + "click buttonPause;key escape;wait 1;screen;click buttonPlay;wait 2;"
            + "tilt 0.3 0;key escape;wait 1;where Ball;screen;click buttonRight;wait 1;key escape;wait 1;click buttonLeft;screen");
        Assert.DoesNotContain("error:", output);
        Assert.Equal(1, Count(output, "[screen] textTitle: Quit\n[screen] textMessage: Do you really want to quit?"));
        Assert.DoesNotContain("[where] Ball 0.00", output); // play goes on under the popup
        Assert.Contains("No popup visible, GAME() OK\nGAME\n", output);
        Assert.EndsWith("[quit]\n", output);
    }

    [Fact]
    public void AllStarsWithoutAFallGiveThreeStarsSavedAndShownInTheMenu()
    {
        using var host = new Host();
        // Star1 is entered again after leaving it, yet three star sounds are expected. Once taken,
        // Star1 is no longer active. The waits after GateWorld cover the finish popup, the ad,
        // Next and the world list.
        string output = host.Run("level_1-1", Play + "enter Star1;screen;exit Star1;enter Star1;enter Star2;enter Star3;wait 1;where Star1;"
            + "enter GateWorld;wait 1.1;screen;wait 2;screen;wait 2;screen;click buttonNext;wait 2;screen;click UIWorld1;wait 2;screen");
        Assert.DoesNotContain("error:", output);
        Assert.Equal(3, Count(output, "[audio] oneshot audioSourceStars"));
        Assert.Contains("[screen] textMiniStars: 1/3", output);
        Assert.Contains("[where] no active object Star1", output);
        // Checks only what follows the win.
        string win = output.Substring(output.IndexOf("GAME_WIN"));
        Assert.Contains("[screen] textMiniStars: 3/3", win);
        Assert.Contains("level_nb_stars=3 ", win);
        Assert.Contains("[screen] textTitle: Level complete\n[screen] imageStar1: [star_on]\n[screen] imageStar2: [star_on]\n[screen] imageStar3: [star_on]", win);
        Assert.Equal(3, Count(win, "audioSourcePresentLevelStar"));
        // Order: stars presented, interstitial opens and closes, Replay and Next appear, then
        // select_level loads.
        Assert.Matches(@"PresentLevelStar\n(.*\n)*\[ads\] interstitial opening\n(.*\n)*\[ads\] interstitial closed\n(.*\n)*\[screen\] buttonReplay: \[buttonReplay\]\n\[screen\] buttonNext: \[buttonNext\]\n(.*\n)*LOADING\n(.*\n)*\[scene\] select_level", win);
        Assert.Equal(3, Record(host)[0]);
        // World 1's total out of 9 now counts this level's three stars.
        Assert.Contains("[screen] textNbStars: 3/9", win);
        // In the level grid, level 1's third star shows as won.
        Assert.Contains("[screen] imageStar3: [star_win]\n[screen] textTitle: 1", win);
    }

    // One star for the finish, one more for all the mini stars, one more for no fall.
    [Theory]
    [InlineData("enter Star1;enter Star2;", 2)]
    [InlineData(AllStars + Fall, 2)]
    [InlineData("enter Star1;" + Fall, 1)]
    public void StarsAfterTheFinish(string path, int stars)
    {
        using var host = new Host();
        // The 3.6 s wait lets every star of the finish popup show before the screen.
        string output = host.Run("level_1-1", Play + path + "enter GateWorld;wait 3.6;screen");
        Assert.DoesNotContain("error:", output);
        Assert.Contains($"level_nb_stars={stars} ", output);
        Assert.Equal(stars, Count(output, "[star_on]"));
        // The whole record is eight bytes: the stars, then status 1.
        Assert.Equal(new byte[] { (byte)stars, 0, 0, 0, 1, 0, 0, 0 }, Record(host)); // stars, then status Opening
    }

    [Fact]
    public void SavedStarsKeepTheBest()
    {
        using var host = new Host();
        // After 1.1 s the record is already written, as the asserts below show.
        const string Finish = "enter GateWorld;wait 1.1";
        host.Run("level_1-1", Play + "enter Star1;enter Star2;" + Finish);
        Assert.Equal(2, Record(host)[0]);
        // A worse run, 1 star after a fall, leaves the saved 2.
        string output = host.Run("level_1-1", Play + "enter Star1;" + Fall + Finish);
        Assert.Contains("level_nb_stars=1 ", output);
        Assert.Equal(2, Record(host)[0]);
        // A better run raises the saved count to 3.
        host.Run("level_1-1", Play + AllStars + Finish);
        Assert.Equal(3, Record(host)[0]);
    }

    // The host's ad always loads; without one, ShowAds shows the Replay and Next buttons at once.
    [Fact]
    public void WithoutAnAdTheFinishButtonsShowAtOnce()
    {
        // Built in-process with Unity objects, with no Host, so the ad state can be set directly.
        var popup = new GameObject("PopupLevelFinish").AddComponent<PopupLevelFinish>();
        // Each button gets an Animator and starts hidden through HideImmediate. The asserts
        // therefore show that ShowAds unhid them.
        Animator Hidden(string name)
        {
            var go = new GameObject(name);
            var animator = go.AddComponent<Animator>();
            go.AddComponent<UIButtonAnimation>().HideImmediate();
            return animator;
        }
        var replay = Hidden("buttonReplay");
        var next = Hidden("buttonNext");
        popup.buttonReplay = replay.gameObject.AddComponent<Button>();
        popup.buttonNext = next.gameObject.AddComponent<Button>();
        // With no ad ready, ShowAds takes the path without an ad.
        AdsUtils.GetInstance().adsReady = false;
        popup.ShowAds();
        Assert.False(replay.GetBool("hide"));
        Assert.False(next.GetBool("hide"));
    }
}

using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class LevelPlayTests
{
    const string Play = "wait 1.1;click buttonSkip;wait 4;"; // skips the presentation to GAME

    // The n-th `where name` of the output: x y z, euler x y z.
    static float[] Where(string output, string name, int n = 0) =>
        Regex.Matches(output, $@"\[where\] {name} (.*)")[n].Groups[1].Value.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    static string Run(string commands, string prefs = "")
    {
        using var host = new Host();
        File.WriteAllText(Path.Combine(host.DataDir, "PlayerPrefs.txt"), prefs.Replace(";", "\n"));
        string output = host.Run("level_1-1", commands);
        Assert.DoesNotContain("error:", output);
        return output;
    }

    [Fact]
    public void PlayerSkipsThePresentationRecalibratesSteersAndLooksAtTheMap()
    {
        string output = Run("wait 2;where CameraGame;wait 1;where CameraGame;click buttonSkip;wait 4;click buttonPause;tilt 0 0.5;click buttonPlay;wait 1;screen;" +
            "click buttonGo;tilt 0 0.2;wait 1;where Ball;where Corps;click buttonCamera;wait 3;where Ball;where CameraGame;where positionCam2;tilt 0 0.5;click buttonCamera;wait 0.1;where Ball");
        Assert.Matches(@"level_started level_number=1 .* world_number=1 ", output);
        Assert.Contains("[ads] interstitial loaded", output);
        Assert.NotEqual(Where(output, "CameraGame", 0), Where(output, "CameraGame", 1));
        int at = 0;
        foreach (string step in new[] { "EVENT_ANIMATION", "CREATE_BALL", "PRE_GAME", "GAME", "PAUSE", "PRE_GAME", "Need recalibrate", "[screen] textGo: Go", "GAME", "MAP", "PRE_GAME", "GAME" })
            Assert.True((at = output.IndexOf(step, at) + 1) > 0, step);
        float[] ball = Where(output, "Ball");
        Assert.True(ball[2] < -3 && ball[0] == 0, "tilted back from the calibration: the ball goes back");
        Assert.Equal(180, Where(output, "Corps")[4]);
        Assert.Equal(ball, Where(output, "Ball", 1)); // frozen on the map
        float[] cam = Where(output, "CameraGame", 2), anchor = Where(output, "positionCam2");
        Assert.True(Math.Abs(cam[1] - anchor[1]) < 0.1 && Math.Abs(cam[2] - anchor[2]) < 0.1 && cam[3] > 20, "on positionCam2, looking down");
        Assert.True(Where(output, "Ball", 2)[2] < ball[2], "moves again");
    }

    [Theory]
    [InlineData("", "0.15 0", false)]
    [InlineData("", "0 -0.16", true)]
    [InlineData("player_gameplay=1", "0.5 0", false)] // touch: never
    public void ResumingAsksToRecalibrateOnlyPastTheThresholdWithTheSensor(string prefs, string tilt, bool popup)
    {
        string output = Run(Play + $"click buttonPause;tilt {tilt};click buttonPlay;wait 1;screen", prefs);
        string resumed = output.Substring(output.IndexOf("PAUSE"));
        Assert.Equal(popup, resumed.Contains("[screen] textGo: Go"));
        Assert.Equal(!popup, resumed.Contains("\nGAME\n"));
    }

    // Tilted back 0.3 for 2 s then 1 s: the push (1000 × 0.3 × 1.5 per s²) is held at maxVelocity 10
    // (plus one step's push), reversed in the inverse zone, and a finger on the left half slows the ball.
    [Theory]
    [InlineData("", -10.2, -10)]
    [InlineData("enter InverseControlZone", 10, 10.2)]
    [InlineData("enter InverseControlZone;exit InverseControlZone", -10.2, -10)]
    [InlineData("touch 500 500", -2, -1.8)]
    [InlineData("touch 1500 500", -10.2, -10)]
    public void TiltPushIsClampedReversedAndSlowed(string setup, float min, float max)
    {
        string output = Run(Play + setup + ";tilt 0 -0.3;wait 2;where Ball;wait 1;where Ball");
        float dz = Where(output, "Ball", 1)[2] - Where(output, "Ball")[2];
        Assert.InRange(dz, min, max);
    }

    // Drag of (100, 100) on the right half: yaw 100 × sensitivity × FACTOR_DPI (1 at 160 dpi) × 0.02,
    // pitch half that, minus unless inverted (the pivot starts at pitch 3); with no finger there the
    // pivot yaws 5 × tilt per step (sensor) or 3 × joystick x per step (touch, chosen in the settings,
    // until the finger lifts).
    [Theory]
    [InlineData("", "touch 1500 500;touch 1600 600", "353.00 20.00")]
    [InlineData("player_inversion_camera=1;player_sensibility_camera=5", "touch 1500 500;touch 1600 600", "8.00 10.00")]
    [InlineData("", "touch 500 500;touch 600 600", "3.00 0.00")]
    [InlineData("", "tilt 0.2 0;wait 0.2", "3.00 10.00")]
    [InlineData("", "tilt 0.2 0;touch 1500 500;wait 0.2", "3.00 0.00")]
    [InlineData("", "click buttonPause;click buttonSettings;wait 1;click checkBoxTouch;click buttonPlay;wait 1;touch 300 300;touch 150 300;wait 0.2;release;wait 1", "3.00 343.50")]
    public void CameraPivotTurnsByDragOrAutomatically(string prefs, string commands, string euler)
    {
        Assert.Matches(@"\[where\] CameraPivot \S+ \S+ \S+ " + euler + " ", Run(Play + commands + ";where CameraPivot", prefs));
    }

    // Each zoom click moves the camera to the next anchor: Far (positionCam4), Neer (3), Medium (1).
    [Fact]
    public void ZoomCyclesMediumFarNeer()
    {
        string output = Run(Play + "click buttonZoom;wait 2;where CameraGame;where positionCam4;click buttonZoom;wait 2;where CameraGame;where positionCam3;" +
            "click buttonZoom;wait 2;where CameraGame;where positionCam1");
        foreach (var (n, anchor) in new[] { (0, "positionCam4"), (1, "positionCam3"), (2, "positionCam1") })
            Assert.Equal(Where(output, anchor).Take(3), Where(output, "CameraGame", n).Take(3));
    }
}

// The level devices (issues 10 and 11) through the host in a level, once GAME has come.
using System.Globalization;
using Xunit;

public class DeviceTests
{
    const string Rest = "0.00 4.41 -7.83"; // CameraGame at its anchor, the ball at the start

    static string Run(string commands, string scene = "level_1-1")
    {
        using var host = new Host();
        string output = host.Run(scene, "wait 12;" + commands);
        Assert.DoesNotContain("error:", output);
        return output;
    }

    static IEnumerable<string[]> Lines(string output, string name) => output.Split('\n')
        .Where(l => l.StartsWith("[where] " + name + " ")).Select(l => l.Split(' ').Skip(2).ToArray());

    // The "x y z" of each `where NAME` line, in order.
    static string[] Where(string output, string name) => Lines(output, name).Select(v => string.Join(" ", v.Take(3))).ToArray();

    // Value i (x y z, then euler x y z) of each `where NAME` line.
    static float[] At(string output, string name, int i) => Lines(output, name).Select(v => float.Parse(v[i], CultureInfo.InvariantCulture)).ToArray();

    static int Count(string output, string line) => output.Split('\n').Count(l => l == line);

    // Issue 10
    [Fact]
    public void BumperKicksTheBallAwayWithItsParticlesUntilTwoSecondsAfter()
    {
        string o = Run("enter Bumper;where Ball;where Bumper/particlesExplose;exit Bumper;wait 1.9;where Bumper/particlesExplose;wait 0.2;where Bumper/particlesExplose");
        Assert.Contains("[audio] oneshot audioSourceBumperLaser", o);
        Assert.Equal("3.00 1.00 -2.00", Where(o, "Ball")[0]); // (ball - bumper) * puissance 10 in one 0.02 s step
        Assert.Equal(2, Where(o, "Bumper/particlesExplose").Length);
        Assert.Contains("[where] no active object Bumper/particlesExplose", o);
    }

    [Theory]
    [InlineData("BumperGravity", 0.02, "-0.03 1.00 0.05")]   // force toward the centre, times 5, from the first stay
    [InlineData("Gate/GateGravity", 0.02, "0.00 1.00 0.16")] // toward the gate (0,0,80), times 5
    [InlineData("ChangeBallZone", 0.02, "-2.85 1.57 7.60")]  // two lerps of 0.1 toward (-15,4,40)
    [InlineData("ColliderVentil", 0.1, "-0.08 1.00 0.00")]   // left by windSpeed 500 * dt as a force
    [InlineData("ColliderHelice", 0.1, "-0.08 1.00 0.00")]
    [InlineData("PlatformJump", 0.1, "0.00 1.42 0.00")]      // up by forceJump 50 * dt as an impulse
    public void EachDevicePushesOrPullsTheBallByItsRule(string device, double seconds, string ball)
    {
        string o = Run(FormattableString.Invariant($"enter {device};wait {seconds};where Ball"));
        Assert.Equal(ball, Where(o, "Ball")[0]);
    }

    [Fact]
    public void GateGravityTakesControlUntilTheBallLeaves()
    {
        float[] x = At(Run("enter Gate/GateGravity;tilt 0.3 0;wait 0.2;where Ball;exit Gate/GateGravity;wait 0.2;where Ball"), "Ball", 0);
        Assert.Equal(0, x[0]);
        Assert.True(x[1] > 0.05, "steered again");
    }

    [Fact]
    public void ShakeZoneAndGravityWellShakeTheCameraWhileTheBallIsInside()
    {
        string o = Run("enter Gate/ShakeZone;where CameraGame;wait 0.02;where CameraGame;exit Gate/ShakeZone;wait 1;where CameraGame;"
            + "enter BumperGravity;where CameraGame;where BumperGravity/particlesWind;wait 0.02;where CameraGame;exit BumperGravity;where BumperGravity/particlesWind");
        string[] cam = Where(o, "CameraGame");
        Assert.Contains("[audio] oneshot audioSourceGate", o);
        Assert.True(cam[0] != Rest || cam[1] != Rest);
        Assert.Equal(Rest, cam[2]);
        Assert.True(cam[3] != Rest || cam[4] != "-0.03 4.41 -7.78"); // the ball moved by the pull
        Assert.Single(Where(o, "BumperGravity/particlesWind"));
        Assert.True(o.IndexOf("[audio] play audioSourceBumperGravity") < o.IndexOf("[audio] stop audioSourceBumperGravity"));
    }

    [Fact]
    public void InvincibleBallIsLeftAloneForTwentySecondsAndThePowerUpReturnsAfterAFall()
    {
        string o = Run("enter InvinciblePower;enter Bumper;exit Bumper;enter BumperGravity;wait 0.1;where Ball;where CameraGame;where BumperGravity/particlesWind;"
            + "exit BumperGravity;wait 19.5;enter Bumper;where Ball;exit Bumper;enter InvinciblePower;wait 0.5;enter Bumper;enter GameOverCollider;wait 4;enter InvinciblePower;wait 1");
        Assert.Equal(new[] { "0.00 1.00 0.00", "0.00 1.00 0.00" }, Where(o, "Ball"));
        Assert.Equal(Rest, Where(o, "CameraGame")[0]);
        Assert.Single(Where(o, "BumperGravity/particlesWind"));
        Assert.Equal(1, Count(o, "[audio] oneshot audioSourceBumperLaser")); // once worn off
        Assert.Equal(6, Count(o, "[audio] oneshot audioSourceCapot")); // covers open twice: not while hidden, again after the fall
    }

    // Issue 11
    [Fact]
    public void FloorButtonFliesTheCameraOverAndTurnsTheLasersOffUntilItRises()
    {
        string o = Run("enter ButtonGame;wait 2.5;where CameraGame;screen;wait 2;exit ButtonGame;wait 1;screen");
        string game = o.Substring(o.IndexOf("\nGAME\n") + 1);
        string[] order = { "[audio] oneshot audioSourceButtonGame", "EVENT_ANIMATION", "[audio] oneshot audioSourceBallApparition", "GAME", "[audio] oneshot audioSourceButtonGame" };
        int at = 5;
        foreach (string line in order) Assert.True((at = game.IndexOf("\n" + line + "\n", at)) > 0, line);
        float[] cam = new[] { 0, 1, 2 }.Select(i => At(o, "CameraGame", i)[0]).ToArray();
        Assert.True(Math.Abs(cam[0] - 15) + Math.Abs(cam[1] - 8) + Math.Abs(cam[2] - 34) < 1, "over the button");
        int lasers = o.Split('\n').Count(l => l.StartsWith("[screen] laser"));
        Assert.Equal(1 + 4, lasers); // GateLaserMove's alone, then all
    }

    [Theory]
    [InlineData("level_1-1", 0)] // Shoot: the ball is shot at, not moved
    [InlineData("level_1-2", -1)] // GravityLow: pulled toward the drone at x -45
    [InlineData("level_1-3", 1)] // GravityPlus: pushed away
    public void DroneLasersTheBallWhileItStaysThenPatrolsAgain(string scene, int side)
    {
        string o = Run("enter Drone;wait 0.5;where Ball;screen;where Drone;exit Drone;screen;wait 0.5;where Drone;wait 0.02;where Drone", scene);
        Assert.Equal(side, Math.Sign(Math.Round(At(o, "Ball", 0)[0], 2)));
        Assert.Equal(1, Count(o, "[screen] Drone: (drone_laser)"));
        Assert.True(Count(o, "[audio] oneshot audioSourceGate") >= 25);
        Assert.NotEqual(Where(o, "Drone")[1], Where(o, "Drone")[2]); // patrolling again: it moves every step
    }

    [Fact]
    public void DroneShootsEveryTwoSecondsAndAProjectileExplodesWhenItHits()
    {
        const string Hit = "hit ProjectileTowerDrone(Clone);wait 0.1;";
        string o = Run("enter Drone;hit ProjectileTowerDrone(Clone);where ProjectileTowerDrone(Clone)/particlesExplose;wait 0.1;where Drone/ProjectileTowerDrone(Clone);wait 2;where Drone/ProjectileTowerDrone(Clone);"
            + Hit + "exit Drone;enter Drone;" + Hit + "wait 2;" + Hit + "where Drone/ProjectileTowerDrone(Clone)");
        Assert.Single(Where(o, "ProjectileTowerDrone(Clone)/particlesExplose"));
        // Leaving and coming back within the interval leaves one firing loop: one shot at 2 s, hit, none left.
        Assert.Equal(2, Count(o, "[where] no active object Drone/ProjectileTowerDrone(Clone)"));
        Assert.Single(Where(o, "Drone/ProjectileTowerDrone(Clone)"));
    }

    [Fact]
    public void TranslatePlatformMovesPausesTurnsBackAndResets()
    {
        float[] x = At(Run("where TranslatePlatform;wait 1;where TranslatePlatform;enter TranslatePlatform ColliderPlatform;wait 0.96;where TranslatePlatform;"
            + "wait 0.5;where TranslatePlatform;enter ColliderCollisionPlatformMove ColliderPlatform;wait 0.5;where TranslatePlatform;enter GameOverCollider;wait 1;where TranslatePlatform"), "TranslatePlatform", 0);
        // 2/s, still for timePause 1 s then back, turned again by the watcher, at the start after a fall
        Assert.Equal(new[] { 2, 0, -0.96f, 1.04f }, x.Zip(x.Skip(1), (a, b) => (float)Math.Round(b - a, 2)).Take(4));
        Assert.Equal(30, x[5]);
        x = At(Run("wait 1;where TranslatePlatform;enter TranslatePlatform;wait 1;where TranslatePlatform;exit TranslatePlatform;wait 1;where TranslatePlatform", "level_1-2"), "TranslatePlatform", 0);
        Assert.Equal(new[] { 30, 32.04f, 32.04f }, x.Select(v => (float)Math.Round(v, 2)));
    }

    [Fact]
    public void PlatformChuteTurnsRedShakesFallsHidesAndComesBackBlue()
    {
        string o = Run("enter PlatformChute;screen;wait 1.96;where PlatformChute;wait 0.1;where PlatformChute;wait 0.5;where PlatformChute;enter PlatformChute GameOverCollider;screen;enter GameOverCollider;wait 1.9;screen;wait 0.2;screen;where PlatformChute");
        float[] y = At(o, "PlatformChute", 1);
        Assert.True(Math.Abs(y[0]) <= 0.1 && Math.Abs(y[2] - y[1] + 1) <= 0.011, "shakes 2 s, then falls at 2/s");
        Assert.Equal(0, y[3]);
        Assert.Equal(new[] { "[screen] Platform: (platform_red)", "[screen] Platform: (platform_blue)" },
            o.Split('\n').Where(l => l.StartsWith("[screen] Platform:")));
    }

    [Fact]
    public void PlatformControlTiltsWithTheSteeringThenEasesBackLevel()
    {
        string o = Run("enter PlatformControl;tilt 0.2 0.1;wait 0.5;where PlatformControl;where Ball;exit PlatformControl;wait 1;where PlatformControl;where Ball");
        Assert.Equal(new[] { 2.25f, 0 }, At(o, "PlatformControl", 3)); // move.z 0.15 * sensibility 15, then level
        Assert.Equal(355.5f, At(o, "PlatformControl", 5)[0]);         // -move.x 0.3 * 15
        Assert.Equal("0.00 1.00 0.00", Where(o, "Ball")[0]);           // no control on the platform
        Assert.True(At(o, "Ball", 0)[1] > 1, "steered again");
    }

    [Fact]
    public void GateParticlesShowNearTheGateHideOnPauseAndReturnAfter()
    {
        string o = Run("where Gate/GateParticle/particles;enter Gate/BallIsNear;where Gate/GateParticle/particles;click buttonPause;wait 1;where Gate/GateParticle/particles;click buttonPlay;wait 2;where Gate/GateParticle/particles");
        Assert.Equal(2, Where(o, "Gate/GateParticle/particles").Length);
        Assert.Equal(2, Count(o, "[where] no active object Gate/GateParticle/particles"));
        Assert.True(o.LastIndexOf("GAME") < o.LastIndexOf("[where] Gate/GateParticle/particles"));
    }

    // The head's spotlight lights while the head is open (two of the three screens), in the dark level
    // only (a world's last).
    [Theory]
    [InlineData("level_1-1", 0)]
    [InlineData("level_1-3", 2)]
    public void HeadZoneClosesAnOpenHeadAndOpensItAgain(string scene, int lit)
    {
        string o = Run("screen;enter HeadZoneCollider;screen;exit HeadZoneCollider;wait 1;enter HeadZoneCollider;wait 1;screen", scene);
        Assert.Equal(2, Count(o, "[audio] oneshot audioSourceHead")); // opened at GAME, closed, opened
        Assert.Equal(lit, Count(o, "[light] SpotLightHead"));
    }

    [Fact]
    public void DecorMovesInGameAndFollowersKeepToTheBall()
    {
        using var host = new Host();
        string o = host.Run("level_1-1", "wait 2;where Levitation;where OrbitPlanet;wait 1;where Levitation;where OrbitPlanet;wait 9;where Levitation;where OrbitPlanet;"
            + "enter Bumper;wait 1;where Ball;where Corps;where FollowCam;enter AutoDestroy GameOverCollider;where AutoDestroy");
        Assert.DoesNotContain("error:", o);
        foreach (string name in new[] { "Levitation", "OrbitPlanet" })
        {
            string[] w = Where(o, name);
            Assert.True(w[0] == w[1] && w[1] != w[2], name);
        }
        Assert.Equal(Where(o, "Ball"), Where(o, "Corps"));
        Assert.Equal("150.00 1.00 -100.00", Where(o, "FollowCam")[0]); // the ball before this step's move: (3,0,-2) a step
        Assert.Contains("[where] no active object AutoDestroy", o);
    }
}

// The console host that plays the Unity player's part: builds each scene in code, as the Unity
// scenes and prefabs would lay it out: start_game, select_level, world_W and
// level_W-0 (world W's hub), and level_W-L, one layout for every level of worlds.json.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using ParticlePlayground;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Ui;
using Type = GameManager.GameManagerType;

/// <summary>
/// Engine calls Build as its sceneBuilder whenever a scene loads. Every layout method here calls
/// Manager first, so each scene's GameManager and AudioManager exist before any other object. Each
/// Fill call comes after the children of its component have been created.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Resolves a scene name to one layout. Only "start_game", "select_level", "world_N" and
    /// "level_N-M" build anything; any other name prints "[scene] no scene named …" and creates
    /// nothing.
    /// </summary>
    public static void Build(string scene)
    {
        // Anchored at both ends, so a name such as "world_1x" or "level_1-2b" does not match at
        // all.
        var m = Regex.Match(scene, @"^(?:world_(\d+)|level_(\d+)-(\d+))$");
        // For "world_3" the number comes from group 1; for "level_3-2" it comes from group 2. Both
        // give w = 3. With no match w is 0.
        int w = m.Success ? int.Parse(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value) : 0;
        // Only the level form fills group 3, so "world_3" gives l = 0, and so does "level_3-0".
        int l = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
        // If no world has number w, FirstOrDefault returns a default JsonElement whose ValueKind
        // is Undefined; the checks below test for that.
        var world = Worlds().FirstOrDefault(x => Number(x) == w);
        // "levels" is read only from a world that was found. Otherwise level stays a default
        // element with ValueKind Undefined.
        var level = world.ValueKind == JsonValueKind.Undefined ? default
            : world.GetProperty("levels").EnumerateArray().FirstOrDefault(x => Number(x) == l);
        // The two fixed names are tested before the regex result. A world with l = 0 builds its
        // hub. Any other matched level must be listed in its world. "dark" is true only for the
        // highest level number in that world: with levels 1, 2 and 3, only level 3 is dark.
        if (scene == "start_game") StartGame();
        else if (scene == "select_level") SelectLevel();
        else if (m.Success && l == 0 && world.ValueKind != JsonValueKind.Undefined) Hub(world);
        else if (m.Success && level.ValueKind != JsonValueKind.Undefined)
            Level(w, l, level.GetProperty("nbMiniStars").GetInt32(), l == world.GetProperty("levels").EnumerateArray().Max(Number));
        else Console.WriteLine("[scene] no scene named " + scene);
    }

    /// <summary>
    /// Reads and parses Resources/Worlds/worlds.json under the application base directory anew on
    /// every call, so Build, SelectLevel and Hub each read the file again. The root must be an
    /// object with a "worlds" array.
    /// </summary>
    static JsonElement[] Worlds() => JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Worlds", "worlds.json")))
        .RootElement.GetProperty("worlds").EnumerateArray().ToArray();

    /// <summary>
    /// Each world and each level entry needs an integer "number"; GetProperty throws if it is
    /// missing.
    /// </summary>
    static int Number(JsonElement e) => e.GetProperty("number").GetInt32();

    // GameManager first (its Awake sets up the data the others read), its prefabs, then AudioManager.
    static GameManager Manager(Type type, int world = -1, int level = -1)
    {
        // GameManager is the first object the scene creates; its Awake order is the reason given
        // above.
        var gm = Go("GameManager").AddComponent<GameManager>();
        // Non-level scenes keep the defaults of -1 for world and level. A hub passes level 0.
        gm.startGameScene = type;
        gm.currentWorldNumber = world;
        gm.currentLevelNumber = level;
        // Every scene type gets the loading and simple popups.
        gm.popupLoadingPrefab = PopupLoading();
        gm.popupSimplePrefab = PopupSimple();
        // Hubs also use Type.Level, so they get the in-game canvases and popups as well.
        if (type == Type.Level)
        {
            gm.canvasGamePrefab = CanvasGame();
            gm.canvasPresentPrefab = CanvasPresent();
            gm.popupFinishLevelPrefab = PopupLevelFinish();
            gm.popupPausePrefab = PopupPause();
            gm.popupTutoPrefab = PopupTuto();
            gm.popupGameOverPrefab = PopupGameOver();
            gm.popupGoPrefab = PopupGo();
        }
        var audio = Go("AudioManager");
        var am = audio.AddComponent<AudioManager>();
        // Reflection creates one child object under AudioManager for each public AudioSource
        // field, named after that field. A new AudioSource field is therefore picked up here
        // without any change.
        foreach (var f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            var source = Go(f.Name, audio).AddComponent<AudioSource>();
            // The sources that AudioManager fades in start silent.
            if (f.Name is "audioSourceMusic2" or "audioSourceAmbient" or "audioSourceStartGame") source.volume = 0;
            // The new source is written into the matching field of this AudioManager.
            f.SetValue(am, source);
        }
        return gm;
    }

    /// <summary>
    /// The title screen: a camera at z -10, a particle zone that carries the StartGame component,
    /// the robot that plays the intro, and a canvas with the start button.
    /// </summary>
    static void StartGame()
    {
        Manager(Type.StartGame);
        var cam = Go("MainCamera", null, V(0, 0, -10));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var particles = Zone("StartGameParticles", null, V(0, 0, 0), 2);
        particles.AddComponent<PlaygroundParticlesC>();
        var robot = Go("Robot", null, V(0, -2, 5));
        robot.AddComponent<Animator>().AddState("hide").AddState("show", 1, null, (0.5f, "PlayApparitionSound")).AddState("hideStartGameScene");
        var anim = robot.AddComponent<StartGameRobotAnimation>();
        // The StartGame component is added to the particles object, not the robot; the robot
        // animation only holds a reference to it.
        anim.startGame = particles.AddComponent<StartGame>();
        anim.head = Go("Head", robot).States("Hiding", "Showing");
        anim.cacheCou = Go("CacheCou", robot).States("Down", "Up");
        anim.animatorCapotARD = Go("CapotARD", robot).States("Close", "Open").GetComponent<Animator>();
        anim.animatorCapotARG = Go("CapotARG", robot).States("Close", "Open").GetComponent<Animator>();
        var canvas = Rect("PopupStartGame");
        // buttonStart calls StartGame on the PopupStartGame component of the same canvas.
        Btn(canvas, "buttonStart", canvas.AddComponent<PopupStartGame>().StartGame);
    }

    /// <summary>
    /// The world and level picker. It builds one UIWorld button per world in worlds.json order,
    /// plus one decor mesh per world under contentDecors.
    /// </summary>
    static void SelectLevel()
    {
        Manager(Type.SelectLevel);
        var canvas = Rect("CanvasSelectLevel");
        var animator = canvas.AddComponent<Animator>().AddState("show").AddState("hiding", 0.5f, "hide").AddState("hide").AddState("showing", 0.5f, "show");
        animator.AddBehaviour(new SimpleStateMachine());
        var select = canvas.AddComponent<CanvasSelectLevel>();
        Btn(canvas, "buttonBack", select.OnBackClicked);
        Txt(canvas, "textTitle");
        Img(canvas, "blackBackground");
        var worlds = Rect("scrollbarWorlds", canvas);
        worlds.AddComponent<ScrollRect>();
        var content = Rect("scrollbarWorldsContent", worlds);
        var levels = Rect("scrollbarLevels", canvas);
        levels.AddComponent<ScrollRect>();
        Rect("scrollbarLevelsContent", levels);
        var decors = Go("contentDecors", canvas);
        // Entries are taken in file order, so the worlds list in the scroll view matches the order
        // of worlds.json, not numeric order.
        foreach (int n in Worlds().Select(Number))
        {
            var go = Btn(content, "UIWorld" + n);
            Opening(go);
            var ui = go.AddComponent<UIWorld>();
            // The listener is wired before worldNumber is set. It only runs later, on a click.
            go.GetComponent<Button>().onClick.AddListener(ui.OnClickWorld);
            ui.worldNumber = n;
            ui.canvasSelectLevel = select;
            ui.lock1 = new Sprite("lock1");
            ui.lock2 = new Sprite("lock2");
            Img(go, "imageBackground");
            Img(go, "imagePhoto");
            Img(go, "imageBlackBackground");
            Img(go, "imageLock");
            Txt(go, "textNbStars");
            Img(go, "imageStars", "star");
            Txt(go, "textTitle");
            Fill(ui);
            // Each decor object is named "World_" plus the world number, e.g. "World_2" with mesh
            // "decor_world_2".
            Mesh("World_" + n, decors, "decor_world_" + n);
        }
        // The UILevel prefab is stored before Fill(select) runs.
        select.prefabUILevel = UILevel();
        Fill(select);
    }

    // The show/hide/opening animator of UIWorld and UILevel, with its SimpleStateMachine.
    static void Opening(GameObject go)
    {
        // UIWorld and UILevel share this same set of states.
        go.AddComponent<Animator>().AddState("hide").AddState("showing", 0.5f, "show").AddState("show")
            .AddState("hiding", 0.5f, "hide").AddState("opening", 1, "show").AddState("canOpen")
            .AddBehaviour(new SimpleStateMachine());
    }

    /// <summary>
    /// Built with no parent and returned as whatever Engine.Prefab gives back. CanvasSelectLevel
    /// keeps it as prefabUILevel.
    /// </summary>
    static GameObject UILevel()
    {
        var go = Btn(null, "UILevel");
        Opening(go);
        var ui = go.AddComponent<UILevel>();
        go.GetComponent<Button>().onClick.AddListener(ui.OnClickLevel);
        foreach (var name in new[] { "imageBackground", "imageBlackBackground", "imageStar1", "imageStar2", "imageStar3" }) Img(go, name);
        Img(go, "imageLock", "lock");
        Txt(go, "textTitle");
        Fill(ui);
        return Engine.Prefab(go);
    }

    // The ball, robot, cameras, checkpoints and presentation that levels and hubs share.
    static (GameObject ball, ControlBall control, GameObject target) Stage()
    {
        // Built first, as the root of the robot. Ball, Corps and the effect object are its
        // children.
        var robotBall = Go("RobotBall").States("hide", "show", "disappear_up");
        var robot = robotBall.AddComponent<Robot>();
        // This object is named "Ball", the default second object of Program's enter, exit and hit
        // commands, so "enter Gate" means Gate and this ball.
        var ball = Go("Ball", robotBall, V(0, 1, 0));
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.5f;
        var control = ball.AddComponent<ControlBall>();
        // ControlBall's speed and limit values for this host.
        control.speedNormal = 1000;
        control.speedSlow = 500;
        control.maxSpeed = 20;
        control.maxVelocity = 10;
        var relative = ball.AddComponent<CameraRelativeControl>();
        ball.AddComponent<SpeedSoundBall>();
        var corps = Go("Corps", robotBall, V(0, 1, 0));
        // Corps is a sibling of Ball rather than its child, and follows the ball's transform
        // instead.
        corps.AddComponent<FollowTransform>().targetTransform = ball.transform;
        var head = Go("Head", corps);
        head.AddComponent<Animator>().AddState("Hiding").AddState("HidingFast").AddState("Showing", 1, null, (0.5f, "PlaySound"));
        head.AddComponent<Head>();
        Go("SpotLightHead", head).AddComponent<Light>().gameObject.AddComponent<SpotLightHead>();
        Go("CacheCou", corps).States("Down", "Up").AddComponent<CacheCou>();
        // All three covers, including the two hoods, get a CorpsARC component and the same
        // Close/Open animator.
        foreach (var cover in new[] { "CorpsARC", "CapotARD", "CapotARG" })
        {
            var part = Go(cover, corps);
            part.AddComponent<Animator>().AddState("Close").AddState("Open", 1, null, (0.5f, "PlaySound"));
            part.AddComponent<CorpsARC>();
        }
        Block("ColliderTube", corps, V(0, 1, 0), V(0.5f, 1, 0.5f)).AddComponent<ColliderTube>();
        control.corpsRobot = corps;
        Fill(corps.AddComponent<Corps>());
        Go("invincibleEffectGO", robotBall).AddComponent<PlaygroundParticlesC>();
        Fill(robot);

        // A single joystick object is shared by ControlBall and CameraRelativeControl.
        var joystick = Go("Joystick");
        joystick.AddComponent<GUITexture>();
        joystick.AddComponent<Joystick>().touchPad = true;
        control.joystickLeft = relative.joystickLeft = joystick;

        // The pivot follows the ball. CameraGame starts at the same offset as positionCam1, (0, 3,
        // -8).
        var pivot = Go("CameraPivot", null, V(0, 1, 0));
        pivot.AddComponent<FollowTransform>().targetTransform = ball.transform;
        relative.cameraPivot = pivot.transform;
        var cam = Go("CameraGame", pivot, V(0, 3, -8));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShake>();
        var change = cam.AddComponent<ChangeCameraPosition>();
        change.speedCamPos1 = 0.1f;
        change.speedCamPos2 = 0.05f;
        change.speedCamRotation = 0.1f;
        // The four camera positions are children of the pivot, so they move with the ball; the
        // second is the high one at (0, 30, -30).
        Go("positionCam1", pivot, V(0, 3, -8));
        Go("positionCam2", pivot, V(0, 30, -30));
        Go("positionCam3", pivot, V(0, 2, -5));
        Go("positionCam4", pivot, V(0, 5, -12));
        Fill(change, pivot);
        // TargetLevelCam sits at z 40. ChangeCameraPosition, the first presentation move, and a
        // level's OrbitPlanet all point at it.
        var target = Go("TargetLevelCam", null, V(0, 0, 40));
        change.targetLevelCam = target.transform;
        var follow = Go("FollowCam").AddComponent<FollowCam>();
        follow.rotationCam = pivot.transform;
        follow.targetTransform = ball.transform;
        // ControlBall steers relative to FollowCam's transform.
        control.direction = follow.transform;

        var checkPoints = Go("CheckPointManager");
        checkPoints.AddComponent<CheckPointManager>();
        // CheckPoint1 at the start is the initial one. CheckPoint2 at z 60 lies short of a level's
        // finish gate at z 80.
        CheckPoint(checkPoints, "CheckPoint1", V(0, 0, 0), true);
        CheckPoint(checkPoints, "CheckPoint2", V(0, 0, 60), false);
        Go("EventAnimation").AddComponent<BallEventAnimation>();
        var present = Go("PresentLevel");
        // The presentation plays two 3-unit moves: first a wide shot aimed at TargetLevelCam, then
        // a close shot behind the ball.
        present.AddComponent<PresentLevel>().listMoveCamera = new[] {
            Move(present, "CameraMove1", V(40, 25, -20), target.transform, 3),
            Move(present, "CameraMove2", V(0, 4, -7), ball.transform, 3) };
        // A 500 × 500 slab 20 units below the stage.
        Block("GameOverCollider", null, V(0, -20, 0), V(500, 1, 500));
        // Level needs the ball, its control and the camera target. Hub discards them.
        return (ball, control, target);
    }

    static void CheckPoint(GameObject parent, string name, Vector3 at, bool initial)
    {
        // A zone of radius 1.5 with "off" and "on" states.
        var go = Zone(name, parent, at, 1.5f).States("off", "on");
        Go("positionCheckPoint", go, V(0, 1, 0));
        Go("particlesCheckpoint", go).AddComponent<ParticleSystem>();
        var helice = Go("gateTurnHelice", go).AddComponent<TurnHelice>();
        helice.Y = true;
        Mesh("checkpointMesh", go);
        // A larger zone of radius 2 reports to the checkpoint object itself.
        Zone("BallIsNear", go, default, 2).AddComponent<BallIsNear>().objectListener = go;
        // initialCheckPoint is set after Fill.
        Fill(go.AddComponent<CheckPoint>()).initialCheckPoint = initial;
    }

    // A camera move: the camera goes to `at` (under parent) and looks at lookAt.
    static CameraMove Move(GameObject parent, string name, Vector3 at, Transform lookAt, int duration, bool launchEvent = false)
    {
        // A camera move object under parent, with its own positionCamera child at `at`. Only the
        // button's move sets launchEvent.
        var move = Go(name, parent).AddComponent<CameraMove>();
        move.positionCamera = Go("positionCamera", move.gameObject, at).transform;
        move.positionLookAt = lookAt;
        move.duration = duration;
        move.launchEvent = launchEvent;
        return move;
    }

    // A gate: the finish gate (win), a hub's gate to level `level`, or to world `world`.
    static Gate Gate(string name, Vector3 at, bool win = false, int level = 0, int world = -1)
    {
        // Defaults: win false, level 0, world -1. Hub passes only level for level gates and only
        // world for the next-world gate; Level passes only win.
        var go = Go(name, null, at);
        var gate = go.AddComponent<Gate>();
        gate.gateWin = win;
        gate.levelNumber = level;
        gate.worldNumber = world;
        // The iris zone has radius 4 and holds the gate's sprites, its number text and its
        // blocking collider.
        var iris = Zone("GateIris", go, default, 4).States("hide", "show");
        SpriteGo("ImageIris", iris, "gate_iris");
        SpriteGo("ImageSensInterdit", iris, "gate_no_entry");
        SpriteGo("ImageCroix", iris, "gate_cross");
        SpriteGo("ImageGate", iris, "gate");
        Go("ImageLevelNumber", iris).AddComponent<TextMeshPro>();
        Block("ColliderBlock", iris, default, V(4, 4, 0.5f), false);
        Fill(iris.AddComponent<GateIris>());
        var particles = Go("GateParticle", go);
        Go("particles", particles).AddComponent<ParticleSystem>();
        particles.AddComponent<GateParticle>();
        // Each gate gets its zones together: GateWorld (radius 1.5), gravity (4, force 5), shake
        // (6) and the ball-near zone (8).
        Zone("GateWorld", go, default, 1.5f).AddComponent<GateWorld>();
        Zone("GateGravity", go, default, 4).AddComponent<GateGravity>().attractionForce = 5;
        Mesh("GateMesh", go);
        Zone("BallIsNear", go, default, 8).AddComponent<BallIsNear>().objectListener = go;
        // The shake zone is stored on the gate before its ShakeZone component is added.
        gate.m_shakeCameraZone = Zone("ShakeZone", go, default, 6);
        gate.m_shakeCameraZone.AddComponent<ShakeZone>();
        return Fill(gate);
    }

    /// <summary>
    /// A world's hub is level 0 of that world. It has one gate and one panel per listed level, and
    /// a gate to the next world when there is one.
    /// </summary>
    static void Hub(JsonElement world)
    {
        int w = Number(world);
        Manager(Type.Level, w, 0);
        Stage();
        foreach (int l in world.GetProperty("levels").EnumerateArray().Select(Number))
        {
            // Gates are 10 apart and centred on level 2: level 1 at x -10, level 2 at 0, level 3
            // at 10. Level 5 would sit at 30.
            float x = (l - 2) * 10;
            Gate("GateLevel_" + l, V(x, 0, 40), level: l);
            // Each panel stands at z 28, in front of its gate at z 40.
            var panel = Block("LevelPanel_" + l, null, V(x, 1, 28), V(3, 2, 0.2f), false).States("on", "off");
            Mesh("panelMesh", panel);
            Go("textLevelNumber", panel).AddComponent<TextMeshPro>();
            for (int i = 1; i <= 3; i++) SpriteGo("star" + i, panel);
            var p = Fill(panel.AddComponent<LevelPanel>());
            p.levelNumber = l;
            p.starOn = new Sprite("star_on");
            p.starOff = new Sprite("star_off");
            p.touchCollider = panel.GetComponent<Collider>();
            // The proximity box sits 2 further along z in the panel's local space. Its collider
            // and the panel's own collider are both handed to LevelPanel.
            var near = Block("ProximityLevelPanel", panel, V(0, 0, 2), V(4, 3, 2));
            near.AddComponent<ProximityLevelPanel>().levelPanel = p;
            p.proximityCollider = near.GetComponent<Collider>();
        }
        // Only added when worlds.json lists world w + 1, so the last world's hub has no world
        // gate. It sits at z 70, beyond the level gates.
        if (Worlds().Any(x => Number(x) == w + 1)) Gate("GateWorld_" + (w + 1), V(0, 0, 70), world: w + 1).m_gateWorld.showAds = true;
    }

    // A world's last level is a dark scene: the head's spotlight lights inside the ball.
    static void Level(int w, int l, int miniStars, bool dark)
    {
        // dark is set on the GameManager that Manager returns, before Stage builds the ball.
        Manager(Type.Level, w, l).isNoLightingScene = dark;
        var (ball, control, target) = Stage();
        // Mini-stars line up at x 3, one every 5 along z: with 3 stars they sit at z 5, 10 and 15.
        // With 0 none are made.
        for (int i = 1; i <= miniStars; i++)
        {
            var star = Zone("Star" + i, null, V(3, 1, 5 * i), 0.5f);
            star.AddComponent<MeshRenderer>().material = new Material("star");
            Go("sparcks", star).Off();
            Go("fireball", star).Off();
            Go("AfterBurner", star);
            Fill(star.AddComponent<Star>()).speed = 90;
        }
        // The winning gate at z 80 lies beyond CheckPoint2 at z 60.
        Gate("Gate", V(0, 0, 80), win: true);
        Zone("TutoCollider", null, V(-3, 1, 20), 2).AddComponent<TutoCollider>().number = new[] { 1, 2 };

        // One of each level device, named after its class.
        var bumper = Zone("Bumper", null, V(-15, 1, 10), 1).AddComponent<Bumper>();
        bumper.puissance = 10;
        bumper.particlesExplose = Go("particlesExplose", bumper.gameObject).Off();
        var gravity = Zone("BumperGravity", null, V(-15, 1, 25), 3).AddComponent<BumperGravity>();
        gravity.puissance = 5;
        gravity.particlesWind = Go("particlesWind", gravity.gameObject).Off();
        var zone = Zone("ChangeBallZone", null, V(-15, 1, 40), 2).AddComponent<ChangeBallZone>();
        zone.speedMove = 0.1f;
        zone.targetGravity = Go("targetGravity", zone.gameObject, V(0, 3, 0)).transform;
        Zone("HeadZoneCollider", null, V(-30, 1, 10), 2).AddComponent<HeadZoneCollider>();
        Zone("InverseControlZone", null, V(-30, 1, 25), 2).AddComponent<InverseControlZone>();
        // ControlBall keeps the jump zone and the fan collider, and each one also gets its own
        // component.
        control.JumpZoneCollider = Zone("PlatformJump", null, V(-30, 0, 40), 2);
        control.JumpZoneCollider.AddComponent<PlatformJump>();
        Go("Levitation", null, V(-30, 3, 55)).AddComponent<Levitation>();

        var laser = Go("GateLaser", null, V(15, 1, 50));
        for (int i = 1; i <= 3; i++) Mesh("laser" + i, laser, "laser", V(i - 2, 0, 0));
        Fill(laser.AddComponent<GateLaser>());
        var laserMove = Go("GateLaserMove", null, V(20, 1, 50));
        Mesh("laser1", laserMove, "laser");
        Fill(laserMove.AddComponent<GateLaserMove>());
        var button = Zone("ButtonGame", null, V(15, 0, 40), 1).AddComponent<ButtonGame>();
        button.isDownOnBall = true;
        button.moveDistance = 0.5f;
        button.speed = 1;
        // Level 2 of a world: the button drives GateLaserMove, the platform waits for the ball
        // and the drone pulls the ball; level 3: the drone pushes it; otherwise it shoots.
        button.objectListener = l == 2 ? laserMove : laser;
        // This is the only camera move created with launchEvent true. It lasts 2 and aims at
        // GateLaser, even on level 2 where the button drives GateLaserMove.
        button.listCameraMove = new[] { Move(button.gameObject, "CameraMoveButton", V(0, 8, -6), laser.transform, 2, true) };
        Zone("ColliderHelice", null, V(15, 1, 10), 2).AddComponent<ColliderHelice>();
        control.heliceCollider = Zone("ColliderVentil", null, V(15, 1, 25), 2);
        control.heliceCollider.AddComponent<ColliderVentil>();

        var platform = Block("TranslatePlatform", null, V(30, 0, 10), V(4, 1, 4)).AddComponent<TranslatePlatform>();
        platform.moveOnX = true;
        platform.moveOnEnter = l == 2;
        // The small zone rides on the platform at local x 2.5 and names the platform as the object
        // in motion.
        Zone("ColliderCollisionPlatformMove", platform.gameObject, V(2.5f, 0, 0), 0.5f)
            .AddComponent<ColliderCollisionPlatformMove>().ObjetInMove = platform.gameObject;
        // A wall 10 to the right of TranslatePlatform, tagged ColliderPlatform.
        Block("ColliderPlatform", null, V(40, 0, 10), V(1, 2, 4)).tag = "ColliderPlatform";
        var cube = Block("CubeBlue", null, V(30, 0.5f, 25), V(1, 1, 1), false);
        cube.AddComponent<Rigidbody>();
        // The cube's zone starts active and points back at the cube that holds it.
        var cubeZone = Zone("ColliderCubeBlue", cube, default, 1.5f).AddComponent<ColliderCubeBlue>();
        cubeZone.goCube = cube;
        cubeZone.isActive = true;
        var chute = Block("PlatformChute", null, V(30, 0, 40), V(4, 1, 4));
        Mesh("Platform", chute);
        var fall = Fill(chute.AddComponent<PlatformChute>());
        fall.materialPlatformRed = new Material("platform_red");
        fall.materialPlatformBlue = new Material("platform_blue");
        Block("PlatformControl", null, V(30, 0, 55), V(4, 1, 4)).AddComponent<PlatformControl>();

        var drone = Zone("Drone", null, V(-45, 3, 25), 6);
        var line = drone.AddComponent<LineRenderer>();
        line.material = new Material("drone_laser");
        line.enabled = false;
        drone.AddComponent<NavMeshAgent>();
        var d = drone.AddComponent<Drone>();
        d.Mode = l == 2 ? Drone.boolType.GravityLow : l == 3 ? Drone.boolType.GravityPlus : Drone.boolType.Shoot;
        d.patrolActiveOnStart = true;
        d.goTargetPlayer = ball;
        d.goFirePoint = Go("FirePoint", drone, V(0, -1, 0));
        // Three patrol points, the first at the drone's own start. Each is a separate root object
        // named DronePoint0 to DronePoint2.
        d.points = new[] { V(-45, 3, 25), V(-50, 3, 30), V(-40, 3, 30) }.Select((p, i) => Go("DronePoint" + i, null, p).transform).ToArray();
        var shot = Go("ProjectileTowerDrone");
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<SphereCollider>().radius = 0.2f;
        shot.AddComponent<ProjectileTowerDrone>().goParticlesExplose = Go("particlesExplose", shot).Off();
        // The projectile is made a prefab and registered in Resources under
        // "ProjectileTowerDrone", so it can be looked up by that name.
        Resources.Register("ProjectileTowerDrone", Engine.Prefab(shot));
        var power = Zone("InvinciblePower", null, V(-45, 1, 40), 1);
        power.AddComponent<PlaygroundParticlesC>();
        // A ball-near zone of radius 5 reports to the power object.
        Zone("BallIsNear", power, default, 5).AddComponent<BallIsNear>().objectListener = power;
        Fill(power.AddComponent<InvinciblePower>());

        // OrbitPlanet shares TargetLevelCam with the camera code from Stage.
        Go("OrbitPlanet", null, V(0, 20, 70)).AddComponent<OrbitPlanet>().targetLevelCam = target;
        var helice = Go("TurnHelice", null, V(0, 5, 90)).AddComponent<TurnHelice>();
        helice.on = true;
        helice.Y = true;
        var speed = Go("ParticlesEffectSpeed", null, V(0, 1, -2));
        speed.AddComponent<ParticleSystem>();
        speed.AddComponent<ParticleSystemRenderer>();
        speed.AddComponent<ParticlesEffectSpeed>();
        Block("AutoDestroy", null, V(45, 1, 25), V(1, 1, 1)).AddComponent<AutoDestroy>().activate = true;
    }

    /// <summary>
    /// The in-game HUD prefab: three animated buttons and three image/text counter pairs.
    /// </summary>
    static GameObject CanvasGame()
    {
        var go = Rect("CanvasGame");
        var c = go.AddComponent<CanvasGame>();
        Btn(go, "buttonPause", c.togglePauseGame).Anim<UIButtonAnimation>();
        Btn(go, "buttonCamera", c.toggleMapGame).Anim<UIButtonAnimation>();
        Btn(go, "buttonZoom", c.toggleZoomGame).Anim<UIButtonAnimation>();
        foreach (var (image, text) in new[] { ("imageStars", "textStars"), ("imageMiniStars", "textMiniStars"), ("imageKO", "textKO") })
        {
            // Substring(5) drops the "image" prefix to name the sprite: "imageStars" gives
            // "stars", "imageMiniStars" gives "ministars", and "imageKO" gives "ko".
            Img(go, image, image.Substring(5).ToLowerInvariant()).Anim<UIScaleAnimation>();
            Txt(go, text).Anim<UIFadeAnimation>();
        }
        Fill(c);
        return Engine.Prefab(go);
    }

    static GameObject CanvasPresent()
    {
        var go = Rect("CanvasPresent");
        var c = go.AddComponent<CanvasPresent>();
        // The presentation canvas also plays the camera moves, and buttonSkip calls Skip.
        go.AddComponent<Animator>().AddState("show", 1, "shown", (0.5f, "EnabledSkip")).AddState("shown")
            .AddState("hide_tabbar", 1, null, (0.5f, "DestroyCanvasPresent"));
        Txt(go, "title");
        Btn(go, "buttonSkip", c.Skip);
        Fill(c);
        return Engine.Prefab(go);
    }

    static GameObject PopupSimple()
    {
        var go = Popup("PopupSimple", out PopupSimple p);
        Txt(go, "textTitle");
        Txt(go, "textMessage");
        // buttonLeft and buttonCenter both call Yes. The centre button starts inactive.
        Btn(go, "buttonLeft", p.Yes, "textLeft");
        Btn(go, "buttonRight", p.No, "textRight");
        Btn(go, "buttonCenter", p.Yes, "textCenter").Off();
        Fill(p);
        return Engine.Prefab(go);
    }

    static GameObject PopupLoading()
    {
        var go = Popup("PopupLoading", out PopupLoading p, (0.5f, "EndLoading"));
        Txt(go, "textTitle");
        Fill(p);
        return Engine.Prefab(go);
    }

    static GameObject PopupGo()
    {
        var go = Popup("PopupGo", out PopupGo p);
        Txt(go, "textMessage");
        Btn(go, "buttonGo", p.Go, "textGo");
        Fill(p);
        return Engine.Prefab(go);
    }

    static GameObject PopupGameOver()
    {
        var go = Popup("PopupGameOver", out PopupGameOver p);
        Txt(go, "textTitle");
        Txt(go, "textMessage");
        Btn(go, "buttonRetry", p.Retry, "textRetry");
        Btn(go, "buttonQuit", p.Quit, "textQuit");
        Fill(p);
        return Engine.Prefab(go);
    }

    static GameObject PopupLevelFinish()
    {
        var go = Popup("PopupLevelFinish", out PopupLevelFinish p);
        // This popup adds buttonNext and buttonReplay. PopupTuto also has a buttonNext and
        // panelPause a buttonReplay, so Program's click command needs a Parent/Child path or an
        // index to tell them apart.
        Txt(go, "textTitle").Anim<UIScaleAnimation>();
        for (int i = 1; i <= 3; i++) Img(go, "imageStar" + i).Anim<UIScaleAnimation>();
        Btn(go, "buttonReplay", p.Retry).Anim<UIButtonAnimation>();
        Btn(go, "buttonNext", p.Menu).Anim<UIButtonAnimation>();
        Fill(p);
        p.starOn = new Sprite("star_on");
        p.starOff = new Sprite("star_off");
        return Engine.Prefab(go);
    }

    static GameObject PopupTuto()
    {
        var go = Popup("PopupTuto", out PopupTuto p);
        // These two states are added to the Animator that Popup already put on the object.
        go.GetComponent<Animator>().AddState("fadeOut", 0.5f, null, (0.25f, "EndFadeOut")).AddState("fadeIn", 0.5f, "shown");
        Txt(go, "title");
        Txt(go, "content");
        Img(go, "image");
        Btn(go, "buttonPrevious", p.ButtonClickPrevious).Anim<UIButtonAnimation>();
        Btn(go, "buttonOk", p.ButtonClickOk).Anim<UIButtonAnimation>();
        Btn(go, "buttonNext", p.ButtonClickNext).Anim<UIButtonAnimation>();
        Fill(p);
        return Engine.Prefab(go);
    }

    static GameObject PopupPause()
    {
        var go = Popup("PopupPause", out PopupPause p);
        // The pause popup has two panels, panelPause and panelSettings. Both have
        // buttonQuit/buttonBack-style names that repeat elsewhere, so paths such as
        // "panelSettings/buttonBack" pick the right one.
        var pause = Rect("panelPause", go);
        foreach (var name in new[] { "textPause", "textTitleWorld", "textTotalStars" }) Txt(pause, name).Anim<UIScaleAnimation>();
        // Img returns the object it creates, so imageWorld2 becomes a child of imageWorld1.
        Img(Img(pause, "imageWorld1").Anim<UIScaleAnimation>(), "imageWorld2");
        Img(pause, "imageTotalStars", "star").Anim<UIScaleAnimation>();
        Btn(pause, "buttonHelp", p.ButtonClickHelp).Anim<UIButtonAnimation>();
        Btn(pause, "buttonQuit", p.ButtonClickQuit).Anim<UIButtonAnimation>();
        Btn(pause, "buttonReplay", p.ButtonClickReply).Anim<UIButtonAnimation>();
        Btn(pause, "buttonPlay", p.ButtonClickPlay).Anim<UIButtonAnimation>();
        Btn(pause, "buttonSettings", p.ButtonClickSettings).Anim<UIButtonAnimation>();
        var settings = Rect("panelSettings", go);
        foreach (var name in new[] { "textSettings", "textSensibilitySensor", "textSensibilityBall", "textSensibilityCamera" }) Txt(settings, name).Anim<UIScaleAnimation>();
        foreach (var name in new[] { "sliderSensor", "sliderBall", "sliderCamera" }) Sld(settings, name).Anim<UIScaleAnimation>();
        foreach (var name in new[] { "checkBoxSensor", "checkBoxTouch", "checkBoxInversionCamera" }) Tgl(settings, name).Anim<UIScaleAnimation>();
        var gameplay = settings.AddComponent<ToggleGroup>(); // the sensor and touch radio boxes
        // Find looks up the toggles that Tgl has just created. Only sensor and touch share the
        // group; checkBoxInversionCamera toggles on its own.
        foreach (var name in new[] { "checkBoxSensor", "checkBoxTouch" }) settings.transform.Find(name).GetComponent<Toggle>().group = gameplay;
        Btn(settings, "buttonRecalibrate", p.ButtonClickRecalibrate, "textRecalibrate").Anim<UIButtonAnimation>();
        Btn(settings, "buttonSoundMusic", p.ButtonClickSoundMusic).Anim<UIButtonAnimation>();
        Btn(settings, "buttonSoundAmbient", p.ButtonClickSoundAmbient).Anim<UIButtonAnimation>();
        Btn(settings, "buttonBack", p.ButtonClickBack, "textBack").Anim<UIButtonAnimation>();
        Btn(settings, "buttonClearAllDatas", p.ButtonClickClearAllDatas).Anim<UIButtonAnimation>();
        Fill(p);
        // The four sound sprites are assigned after Fill.
        p.spriteSoundMusicOn = new Sprite("sound_music_on");
        p.spriteSoundMusicOff = new Sprite("sound_music_off");
        p.spriteSoundAmbientOn = new Sprite("sound_ambient_on");
        p.spriteSoundAmbientOff = new Sprite("sound_ambient_off");
        return Engine.Prefab(go);
    }
}

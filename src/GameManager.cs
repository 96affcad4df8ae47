/*
 * Runs one scene's game flow as a single integer state machine with listener lists, popup tracking
 * and level scoring. Awake sets up localization, can wipe saved data, and creates one listener
 * list per state. It then either schedules Game() after one second, prepares level select data,
 * or, for a Level, looks up the robot, ball, cameras and checkpoint manager, builds the canvases
 * and schedules the level presentation. Each state method stores its code in status and then
 * notifies that state's listeners. Popup fields are cleared by their dismiss delegates, and ball
 * deaths, mini stars and the accelerometer baseline feed game over and the finish stars.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// State codes stored in status; each of the nine has one transition method and one Is query,
	/// and status starts at -1 so every Is query returns false until the first transition.
	/// </summary>
	private static int PAUSE = 0;
	private static int GAME = 1;
	private static int PRE_GAME = 2;
	private static int MAP = 3;
	private static int CREATE_BALL = 4;
	private static int DESTROY_BALL = 5;
	private static int GAME_WIN = 6;
	private static int LOADING = 7;
	private static int EVENT_ANIMATION = 8;
	/// <summary>
	/// Largest change in Input.acceleration x or y, measured from the last SensorRecalibrate, that
	/// NeedRecalibrate still accepts.
	/// </summary>
	private static float SENSOR_RECALIBRATE_DETECTOR_VALUE = 0.15f;

	/// <summary>
	/// Filled by GetGameManager on first lookup; nothing else in this class assigns it.
	/// </summary>
	private static GameManager singleton;
	private int status = -1;

	public enum GameManagerType {StartGame, SelectLevel, Level};
	/// <summary>
	/// Chooses which Awake branch runs; the Level default sets up a playable level.
	/// </summary>
	public GameManagerType startGameScene = GameManagerType.Level;

	/// <summary>
	/// One list per state, created in Awake, so registering through the Set methods before this
	/// object's Awake has run would call Add on null. A listener added twice is notified twice.
	/// </summary>
	private ArrayList listPauseListener;
	private ArrayList listGameListener;
	private ArrayList listPreGameListener;
	private ArrayList listMapListener;
	private ArrayList listCreateBallListener;
	private ArrayList listDestroyBallListener;
	private ArrayList listGameWinListener;
	private ArrayList listLoadingListener;
	private ArrayList listEventAnimationListener;

	private Robot robot;
	private ControlBall controlBall;
	private GameObject ball;
	private GameObject cameraGame;
	private GameObject cameraPivot;
	private CameraRelativeControl cameraRelativeControl;
	private CheckPointManager checkPointManager;

	private GameObject canvasGame;
	public GameObject canvasGamePrefab;
	public GameObject canvasPresentPrefab;

	/// <summary>
	/// Public so a scene can supply one; CreateCanvasPresent only instantiates the prefab while
	/// this is still null.
	/// </summary>
	public GameObject canvasPresent;
	public GameObject popupFinishLevelPrefab;
	public GameObject popupPausePrefab;
	public GameObject popupLoadingPrefab;
	public GameObject popupTutoPrefab;
	public GameObject popupSimplePrefab;
	public GameObject popupGameOverPrefab;
	public GameObject popupGoPrefab;

	/// <summary>
	/// A non-null field means that popup is showing; its dismiss delegate sets it back to null,
	/// which is how the Create methods avoid duplicates and how GameIfNoPopupsVisible decides to
	/// resume.
	/// </summary>
	private GameObject popupFinishLevel;
	private GameObject popupPause;
	private GameObject popupLoading;
	private GameObject popupQuit;
	private GameObject popupTuto;
	private GameObject popupGameOver;
	private GameObject popupGo;

	public int currentWorldNumber;
	public int currentLevelNumber;
	/// <summary>
	/// Per-attempt counters reset in the Level branch of Awake; they feed GetNbStarsAfterFinish,
	/// the KO display and the game over check.
	/// </summary>
	private int nbMiniStars = 0;
	private int nbFail = 0;

	/// <summary>
	/// Accelerometer baseline written by SensorRecalibrate and compared by NeedRecalibrate.
	/// </summary>
	public float startAccelerationInputX;
	public float startAccelerationInputY;

	public bool isNoLightingScene = false;

	/// <summary>
	/// Finds the scene object named GameManager on first call and caches its component; if there is
	/// none it logs and returns null, and searches again on the next call.
	/// </summary>
	public static GameManager GetGameManager() {
		if(GameManager.singleton == null) {
			GameObject gameGameManagerObject = GameObject.Find("GameManager");
			if(gameGameManagerObject != null) {
				GameManager.singleton = gameGameManagerObject.GetComponent<GameManager>();
			} else {
				Debug.Log("GameManager not found, please create GameManagerObject ! With Script GameManagerScript");
			}
		}

		return GameManager.singleton;
	}
		
	void Awake() {
		// Localization is set up first because the popups read their texts through
		// LocalizationManager.Value, which needs a loaded dictionary.
		LocalizationManager.GetInstance().Initialize(LanguageUtils.Get2LetterISOCodeFromSystemLanguage());

		// With the flag set, saved preferences and world data are cleared before MigrateDatas
		// runs, so migration sees an empty store.
		if(Config.CLEAR_ALL_DATA_AT_LAUNCH) {
			PlayerPrefs.DeleteAll();
			WorldManager.GetInstance().Initialize();
			WorldManager.GetInstance().RemoveAllDatas();
		}
		UpdateDatas.MigrateDatas();

		this.listPauseListener = new ArrayList();
		this.listGameListener = new ArrayList();
		this.listPreGameListener = new ArrayList();
		this.listMapListener = new ArrayList();
		this.listCreateBallListener = new ArrayList();
		this.listDestroyBallListener = new ArrayList();
		this.listGameWinListener = new ArrayList();
		this.listLoadingListener = new ArrayList();
		this.listEventAnimationListener = new ArrayList();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The start screen needs no level objects; it enters GAME after one second and drops the
		// stored world selection.
		if(startGameScene == GameManagerType.StartGame) {
			Invoke("Game", 1);
			PlayerPrefs.DeleteKey(Config.SELECT_WORLD);
		} else if(startGameScene == GameManagerType.SelectLevel) {
			WorldManager.GetInstance().Initialize(currentWorldNumber, currentLevelNumber);
			User.GetInstance().Init(this);
		} else {
			// Scene objects are looked up before WorldManager selects the current world and level;
			// User.Init receives this manager.
			InitCheckPointManager();
			InitRobot();
			InitCameraGame(); // Init cameraGame
			InitCameraPivot(); // Init cameraPivot
			WorldManager.GetInstance().Initialize(currentWorldNumber, currentLevelNumber);
			nbMiniStars = 0;
			nbFail = 0;
			User.GetInstance().Init(this);
			
			// Creation CanvasGame
			Loading();
			CreateCanvasGame();
			CreateCanvasPresent();
			// Presentation starts one second later, after both canvases exist.
			Invoke("LaunchPresentingLevel", 1);
		}
	}

	void Start() {
		// Only level scenes request an interstitial from AdsUtils.
		if(startGameScene == GameManagerType.Level) {
			AdsUtils.GetInstance().RequestInterstitial();
		}
		
		if(!Config.DISABLED_FABRIC) {
			Fabric.Runtime.Fabric.Initialize();
		}
		GAUtils.GetInstance().Init();
		if(startGameScene == GameManagerType.StartGame) {
			GAUtils.GetInstance().Event("screen_welcome");
		} else {
			if(startGameScene == GameManagerType.SelectLevel) {
			    GAUtils.GetInstance().Event("screen_select_level");
			}
			WorldManager worldManager = WorldManager.GetInstance();
			// A missing level, or a level number of 0 or below, sends no level started event.
			if(worldManager.currentLevel != null && worldManager.currentLevel.number > 0) {
				GAUtils.GetInstance().EventLevelStarted(worldManager.currentLevel, worldManager.currentWorld);
			}
		}
		// Records the device tilt at scene start as the baseline for NeedRecalibrate.
		SensorRecalibrate();
	}

	/// <summary>
	/// Plays the level's camera moves through BallEventAnimation when PresentLevel exists, has a
	/// camera and Config.NO_PRESENT_LEVEL is off; otherwise it waits one second. Both paths end in
	/// FinishPresentingLevel.
	/// </summary>
	public void LaunchPresentingLevel() {
		PresentLevel presentLevel = PresentLevel.SharedInstance();
		if(presentLevel != null && presentLevel.HaveCamera() && !Config.NO_PRESENT_LEVEL) {
			BallEventAnimation ballEventAnimation = BallEventAnimation.SharedInstance();
			ballEventAnimation.InitEventAnimation(presentLevel.listMoveCamera);
			ballEventAnimation.delegateOnFinish = () => {
				FinishPresentingLevel();
			};
			ballEventAnimation.StartEventAnimation();
		} else {
			Invoke("FinishPresentingLevel", 1);
		}
	}

	/// <summary>
	/// Status moves from LOADING to CREATE_BALL here; canvasPresent must exist, which
	/// CreateCanvasPresent in the Level branch of Awake provides.
	/// </summary>
	public void FinishPresentingLevel() {
		CreateBall();
		canvasPresent.GetComponent<CanvasPresent>().HideTabbar();
	}

	void Update () {
		// Quit event for Android
		if(Input.GetKeyUp("escape") && IsGame()) {
			CreatePopupQuit();
		}
	}

	/// <summary>
	/// Looks for an object named RobotBall; when it is absent, robot, ball, controlBall and
	/// cameraRelativeControl all stay null and nothing is logged.
	/// </summary>
	private void InitRobot() {
		GameObject robotGameObject = GameObject.Find("RobotBall");
		if(robotGameObject != null) {
			robot = robotGameObject.GetComponent<Robot>();
		    ball = robot.ball;
		    controlBall = ball.GetComponent<ControlBall>();
		    cameraRelativeControl = ball.GetComponent<CameraRelativeControl>();

		    if(ball == null) {
		        Debug.Log("Ball not found, please create Ball !");
		    } else {
		        Debug.Log("Ball founded !");
		    }
		}
	}

	private void InitCameraGame() {
		cameraGame = GameObject.Find("CameraGame");
		if(cameraGame == null) {
			Debug.Log("CameraGame not found, please create CameraGame !");
		} else {
			Debug.Log("CameraGame founded !");
		}
	}

	private void InitCameraPivot() {
		cameraPivot = GameObject.Find("CameraPivot");
		if(cameraPivot == null) {
			Debug.Log("CameraPivot not found, please create CameraPivot !");
		} else {
			Debug.Log("CameraPivot founded !");
		}
	}

	private void InitCheckPointManager() {
		GameObject checkPointManagerObject = GameObject.Find("CheckPointManager");
		if(checkPointManagerObject == null) {
			Debug.Log("CheckPointManager not found, please create CheckPointManager !");
		} else {
			checkPointManager = checkPointManagerObject.GetComponent<CheckPointManager>();
		    Debug.Log("CheckPointManager founded !");
		}
	}

	public void SetOnPauseListener(IOnPause listener) {
		this.listPauseListener.Add(listener);
	}
	public void SetOnGameListener(IOnGame listener) {
		this.listGameListener.Add(listener);
	}
	public void SetOnPreGameListener(IOnPreGame listener) {
		this.listPreGameListener.Add(listener);
	}
	public void SetOnMapListener(IOnMap listener) {
		this.listMapListener.Add(listener);
	}
	public void SetOnCreateBallListener(IOnCreateBall listener) {
		this.listCreateBallListener.Add(listener);
	}
	public void SetOnDestroyBallListener(IOnDestroyBall listener) {
		this.listDestroyBallListener.Add(listener);
	}
	public void SetOnGameWinListener(IOnGameWin listener) {
		this.listGameWinListener.Add(listener);
	}
	public void SetOnLoadingListener(IOnLoading listener) {
		this.listLoadingListener.Add(listener);
	}
	public void SetOnEventAnimationListener(IOnEventAnimation listener) {
		this.listEventAnimationListener.Add(listener);
	}

	/// <summary>
	/// Listeners are called in the order they were registered.
	/// </summary>
	private void NotifyOnGameListener() {
		foreach (IOnGame listener in listGameListener) {
			listener.OnGame();
		}
	}
	private void NotifyOnPreGameListener() {
		foreach (IOnPreGame listener in listPreGameListener) {
			listener.OnPreGame();
		}
	}
	private void NotifyOnPauseListener() {
		foreach (IOnPause listener in listPauseListener) {
			listener.OnPause();
		}
	}
	private void NotifyOnMapListener() {
		foreach (IOnMap listener in listMapListener) {
			listener.OnMap();
		}
	}
	private void NotifyOnCreateBallListener() {
		foreach (IOnCreateBall listener in listCreateBallListener) {
			listener.OnCreateBall();
		}
	}
	private void NotifyOnDestroyBallListener() {
		foreach (IOnDestroyBall listener in listDestroyBallListener) {
			listener.OnDestroyBall();
		}
	}
	private void NotifyOnGameWinListener() {
		foreach (IOnGameWin listener in listGameWinListener) {
			listener.OnGameWin();
		}
	}
	private void NotifyOnLoadingListener() {
		foreach (IOnLoading listener in listLoadingListener) {
			listener.OnLoading();
		}
	}
	private void NotifyOnEventAnimationListener() {
		foreach (IOnEventAnimation listener in listEventAnimationListener) {
			listener.OnEventAnimation();
		}
	}


	/// <summary>
	/// Each transition overwrites status before notifying, so listeners already see the new state
	/// through the Is methods.
	/// </summary>
	public void Pause() {
		Debug.Log("PAUSE");
		status = PAUSE;
		NotifyOnPauseListener();
	}
	public void Game() {
		Debug.Log("GAME");
		status = GAME;
		NotifyOnGameListener();
	}
	public void PreGame() {
		Debug.Log("PRE_GAME");
		status = PRE_GAME;
		NotifyOnPreGameListener();
	}
	public void Map() {
		Debug.Log("MAP");
		status = MAP;
		NotifyOnMapListener();
	}
	public void CreateBall() {
		Debug.Log("CREATE_BALL");
		status = CREATE_BALL;
		NotifyOnCreateBallListener();
	}
	/// <summary>
	/// Counts a death and shows the lives left. Example with nbLifes 3: the first call shows 2 and
	/// schedules CreateBall in two seconds; the third makes nbFail equal 3, so the game over popup
	/// opens instead and no ball is created.
	/// </summary>
	public void DestroyBall() {
		Debug.Log("DESTROY_BALL");
		status = DESTROY_BALL;
		NotifyOnDestroyBallListener();
		nbFail++;
		WorldManager worldManager = WorldManager.GetInstance();
		if(worldManager.IsLevel()) {
			canvasGame.GetComponent<CanvasGame>().SetKo(worldManager.currentLevel.nbLifes - nbFail);
		}
		// The test is exact equality with nbLifes; with no current level the ball is always
		// recreated.
		if(worldManager.currentLevel != null && nbFail == worldManager.currentLevel.nbLifes) {
			if(worldManager.IsLevel()){
				GAUtils.GetInstance().EventLevelGameOver(worldManager.currentLevel, worldManager.currentWorld);
			}
			CreatePopupGameOver();
		} else {
			Invoke("CreateBall", 2);
		}
	}
	public void GameWin() {
		Debug.Log("GAME_WIN");
		status = GAME_WIN;
		NotifyOnGameWinListener();
	}
	public void Loading() {
		Debug.Log("LOADING");
		status = LOADING;
		NotifyOnLoadingListener();
	}
	public void EventAnimation() {
		Debug.Log("EVENT_ANIMATION");
		status = EVENT_ANIMATION;
		NotifyOnEventAnimationListener();
	}

	public bool IsPause() {
		return (this.status == PAUSE) ? true : false;
	}
	public bool IsGame() {
		return (this.status == GAME) ? true : false;
	}
	public bool IsPreGame() {
		return (this.status == PRE_GAME) ? true : false;
	}
	public bool IsMap() {
		return (this.status == MAP) ? true : false;
	}
	public bool IsCreatingBall() {
		return (this.status == CREATE_BALL) ? true : false;
	}
	public bool IsDestroyingBall() {
		return (this.status == DESTROY_BALL) ? true : false;
	}
	public bool IsGameWin() {
		return (this.status == GAME_WIN) ? true : false;
	}
	public bool IsLoading() {
		return (this.status == LOADING) ? true : false;
	}
	public bool IsEventAnimation() {
		return (this.status == EVENT_ANIMATION) ? true : false;
	}


	/// <summary>
	/// Resumes GAME only when the finish, pause, loading, quit, game over and tutorial popups are
	/// all closed; otherwise the state is left as it is.
	/// </summary>
	public void GameIfNoPopupsVisible() {
		if(this.popupFinishLevel == null && this.popupPause == null && this.popupLoading == null && this.popupQuit == null && this.popupGameOver == null && this.popupTuto == null) {
			Debug.Log("No popup visible, GAME() OK");
			Game();
		} else {
			Debug.Log("Popups visible, GAME() KO");
		}
	}

	public void CreateCanvasGame() {
		if(this.canvasGame == null) {
			canvasGame = Instantiate(canvasGamePrefab);
		}
	}

	public void CreateCanvasPresent() {
		if(this.canvasPresent == null) {
			WorldManager worldManager = WorldManager.GetInstance();
			canvasPresent = Instantiate(canvasPresentPrefab);
			if(worldManager.currentLevel != null) {
				canvasPresent.GetComponent<CanvasPresent>().title.text = worldManager.currentLevel.name;
			} else if(worldManager.currentWorld != null) {
				canvasPresent.GetComponent<CanvasPresent>().title.text = worldManager.currentWorld.name;
			}
		}
	}

	/// <summary>
	/// Pauses and opens the pause popup; on dismiss the state passes through PRE_GAME, then
	/// CreatePopupGoIfNeeded either enters GAME at once or shows the Go popup after half a second.
	/// </summary>
	public void CreatePopupPause() {
		if(this.popupPause == null) {
			Pause();
			this.popupPause = Instantiate(popupPausePrefab);
			this.popupPause.GetComponent<PopupPause>().delegateOnDismiss = () => {
				this.popupPause = null;
				PreGame();
				CreatePopupGoIfNeeded(0.5f);
				
			};
		}
	}

	/// <summary>
	/// Stores the star count on the current level before showing it, so currentLevel must be set.
	/// Opening this popup does not change status.
	/// </summary>
	public void CreatePopupLevelFinish() {
		if(this.popupFinishLevel == null) {
			int nbStars = this.GetNbStarsAfterFinish();
			WorldManager.GetInstance().currentLevel.SetStarsWin(nbStars);

			this.popupFinishLevel = Instantiate(popupFinishLevelPrefab);
			this.popupFinishLevel.GetComponent<PopupLevelFinish>().nbStars = nbStars;
			this.popupFinishLevel.GetComponent<PopupLevelFinish>().delegateOnDismiss = () => {
				this.popupFinishLevel = null;
			};
		}
	}

	public void CreatePopupLoading() {
		if(this.popupLoading == null) {
			Loading();
			this.popupLoading = Instantiate(popupLoadingPrefab);
		}
	}
	/// <summary>
	/// Valid only while popupLoading is set, for example right after CreatePopupLoading.
	/// </summary>
	public PopupLoading GetPopupLoading() {
		return this.popupLoading.GetComponent<PopupLoading>();
	}

	/// <summary>
	/// Not kept in a field, so it never holds back GameIfNoPopupsVisible and several can be open at
	/// once.
	/// </summary>
	public PopupSimple CreateSimplePopup() {
		GameObject popupSimpleObject = Instantiate(popupSimplePrefab);
		return popupSimpleObject.GetComponent<PopupSimple>();
	}

	/// <summary>
	/// Opened by escape during GAME without changing status; on dismiss GameIfNoPopupsVisible calls
	/// Game again when nothing else is open.
	/// </summary>
	public void CreatePopupQuit() {
		if(this.popupQuit == null) {
			this.popupQuit = Instantiate(popupSimplePrefab);
			PopupSimple popupSimple = popupQuit.GetComponent<PopupSimple>();
			popupSimple.title = LocalizationManager.GetInstance().Value("PopupQuit");
			popupSimple.message = LocalizationManager.GetInstance().Value("PopupQuitDescription");
			popupSimple.delegateClickYes = () => {
				Application.Quit();
			};
			popupSimple.delegateClickNo = () => {
				popupSimple.Dismiss();
			};
			popupSimple.delegateOnDismiss = () => {
				this.popupQuit = null;
				GameIfNoPopupsVisible();
			};
		}
	}

	/// <summary>
	/// Both buttons dismiss first and then open a loading popup: retry reloads the current scene,
	/// quit goes back through WorldManager.BackWorld.
	/// </summary>
	public void CreatePopupGameOver() {
		if(this.popupGameOver == null) {
			this.popupGameOver = Instantiate(popupGameOverPrefab);
			PopupGameOver popup = popupGameOver.GetComponent<PopupGameOver>();
			popup.delegateClickRetry = () => {
				popup.Dismiss();
				RestartWorld();
			};
			popup.delegateClickQuit = () => {
				popup.Dismiss();
				BackToWorld();
			};
			popup.delegateOnDismiss = () => {
				this.popupGameOver = null;
			};
		}
	}

	/// <summary>
	/// An empty tips list or a tutorial already open does nothing, not even pause. buttonOkShow and
	/// saveIfView are passed to PopupTuto unchanged.
	/// </summary>
	public void CreatePopupTuto(ArrayList tips, bool buttonOkShow, bool saveIfView) {
		if(this.popupTuto == null && tips.Count > 0) {
			Pause();

			this.popupTuto = Instantiate(popupTutoPrefab);
			this.popupTuto.GetComponent<PopupTuto>().tips = tips;
			this.popupTuto.GetComponent<PopupTuto>().buttonOkShow = buttonOkShow;
			this.popupTuto.GetComponent<PopupTuto>().saveIfView = saveIfView;
			this.popupTuto.GetComponent<PopupTuto>().delegateOnDismiss = () => {
				this.popupTuto = null;
				GameIfNoPopupsVisible();
			};
		}
	}

	/// <summary>
	/// Play waits for the Go popup only in sensor gameplay when the tilt has moved past the
	/// threshold; every other case calls Game at once.
	/// </summary>
	public void CreatePopupGoIfNeeded(float delay) {
		if(BallPlayerPrefs.GetInstance().GetGameplay() == Config.GAMEPLAY_SENSOR) {
			if(NeedRecalibrate()) {
				Invoke("CreatePopupGo", delay);
			} else {
				Game();
			}
		} else {
			Game();
		}
	}

	/// <summary>
	/// Play resumes only through the Go button; a dismiss by other means clears the field but
	/// leaves the state unchanged.
	/// </summary>
	public void CreatePopupGo() {
		if(this.popupGo == null) {
			this.popupGo = Instantiate(popupGoPrefab);
			PopupGo popup = popupGo.GetComponent<PopupGo>();
			popup.delegateClickGo = () => {
				popup.Dismiss();
				Game();
			};
			popup.delegateOnDismiss = () => {
				this.popupGo = null;
			};
		}
	}

	/// <summary>
	/// The scene change waits for the loading popup's finish callback. If a loading popup is
	/// already open, no new one is made and its callback is replaced.
	/// </summary>
	public void RestartWorld() {
		CreatePopupLoading();
		GetPopupLoading().delegateOnFinish = () => {
			WorldManager.GetInstance().ReLoadWorld();
		};
	}
	public void BackToWorld() {
		CreatePopupLoading();
		GetPopupLoading().delegateOnFinish = () => {
			WorldManager.GetInstance().BackWorld();
		};
	}

	/// <summary>
	/// One star for finishing, one for collecting exactly the level's nbMiniStars, one for no
	/// deaths. Example: all mini stars with one death gives 2; all mini stars and no death gives 3.
	/// </summary>
	private int GetNbStarsAfterFinish() {
		int nbStars = 1;
		if(WorldManager.GetInstance().currentLevel.nbMiniStars == this.nbMiniStars) {
			nbStars++;
		}
		if(nbFail == 0) {
			nbStars++;
		}
		return nbStars;
	}

	public Robot GetRobot() {
		return robot;
	}

	public ControlBall GetControlBall() {
		return controlBall;
	}

	public CameraRelativeControl GetCameraRelativeControl() {
		return cameraRelativeControl;
	}

	public GameObject GetBall() {
		return ball;
	}

	public GameObject GetCameraGame() {
		return cameraGame;
	}

	public GameObject GetCameraPivot() {
		return cameraPivot;
	}

	public CheckPointManager GetCheckPointManager() {
		return checkPointManager;
	}

	/// <summary>
	/// Later tilts are measured from the values read here, so call it while the device is held in
	/// its neutral position.
	/// </summary>
	public void SensorRecalibrate() {
		this.startAccelerationInputX = Input.acceleration.x;
		this.startAccelerationInputY = Input.acceleration.y;
	}

	/// <summary>
	/// Example: baseline x 0.10 and current x 0.30 differ by 0.20, which exceeds 0.15, so true; a
	/// change of exactly 0.15 does not count.
	/// </summary>
	public bool NeedRecalibrate() {
		float varX = this.startAccelerationInputX - Input.acceleration.x;
		varX = Mathf.Abs(varX);
		float varY = this.startAccelerationInputY - Input.acceleration.y;
		varY = Mathf.Abs(varY);

		if(varX > SENSOR_RECALIBRATE_DETECTOR_VALUE || varY > SENSOR_RECALIBRATE_DETECTOR_VALUE) {
			Debug.Log("Need recalibrate sensor");
			return true;
		}
		return false;
    }

    /// <summary>
    /// Needs canvasGame, which only the Level branch of Awake creates.
    /// </summary>
    public void PickMiniStar() {
    	nbMiniStars++;
		canvasGame.GetComponent<CanvasGame>().SetMiniStars(nbMiniStars);
    }

    public int GetNbFail() {
    	return nbFail;
    }
}

/// <summary>
/// Holds global switches and shared string keys. BALL_NAME is compared with object names by the
/// trigger scripts, and the remaining strings serve as save-data keys. TipNumberView builds a
/// per-tip key, for example 3 gives tip_3_view. FACTOR_DPI is computed once, when the class is
/// first used. The switches are static fields rather than constants, so they can change at runtime.
/// </summary>
public class Config
{

	public static string TipNumberView(int number)
	{
		return TIP + "_" + number + "_" + VIEW;
	}

    #region CONSTANTS
    public static bool DEV_MODE = false;
    public static bool NO_PRESENT_LEVEL = false;
	public static bool CLEAR_ALL_DATA_AT_LAUNCH = false;
	public static bool DISABLED_FABRIC = false;
	public static bool KEYBOARD_CONTROL = false;
	#endregion

	#region COMMON
	public static string BALL_NAME = "Ball";
    public static string DATA_VERSION = "data_version";
    public static string PLAYER = "player";
	public static string PLAYER_SENSIBILITY_SENSOR = "player_sensibility_sensor";
	public static string PLAYER_SENSIBILITY_BALL = "player_sensibility_ball";
	public static string PLAYER_SENSIBILITY_CAMERA = "player_sensibility_camera";
	public static string PLAYER_INVERSION_CAMERA = "player_inversion_camera";
	public static string PLAYER_GAMEPLAY = "player_gameplay";
	public static string PLAYER_SOUND_MUSIC = "player_sound_music";
	public static string PLAYER_SOUND_AMBIENT = "player_sound_ambient";
	public static int    GAMEPLAY_SENSOR = 0;
	public static int    GAMEPLAY_TOUCH = 1;

	public static string SELECT_WORLD = "select_world";

	private static string	TIP = "tip";
	private static string	VIEW = "view";

	public static float FACTOR_DPI = BallUtils.getDefaultFactorDPI();
	#endregion
}

/*
 * Keeps player settings in memory on top of Unity PlayerPrefs. Each getter loads its value from
 * PlayerPrefs on first use, with -1 marking a field not yet loaded, and each setter updates both
 * the field and PlayerPrefs. On/off settings are stored as 0 or 1 ints and exposed as bools. The
 * single instance is created lazily by GetInstance.
 */
using UnityEngine;

public class BallPlayerPrefs
{
    private static BallPlayerPrefs singleton;
    
    /// <summary>
    /// -1 means not yet read; these public fields can also be overwritten directly without touching
    /// PlayerPrefs.
    /// </summary>
    public int gameplay = -1;
    public float sensibilitySensor = -1f;
    public float sensibilityBall = -1f;
    public float sensibilityCamera = -1f;
    public int inversionCamera = -1;
    public int soundMusic = -1;
    public int soundAmbient = -1;

    public static BallPlayerPrefs GetInstance ()
    {
        if (singleton == null) {
            singleton = new BallPlayerPrefs ();
        }
        return(singleton);
    }

    public int GetGameplay ()
    {
        if (gameplay == -1)
        {
            // A missing key reads as 0.
            gameplay = PlayerPrefs.GetInt (Config.PLAYER_GAMEPLAY);
        }
        return gameplay;
    }

    public void SetGameplay(int p_gameplay)
    {
        gameplay = p_gameplay;
        PlayerPrefs.SetInt(Config.PLAYER_GAMEPLAY, gameplay);
    }

    public float GetSensibilitySensor ()
    {
        if (sensibilitySensor == -1f)
        {
            sensibilitySensor = PlayerPrefs.GetFloat (Config.PLAYER_SENSIBILITY_SENSOR);
            // A stored 0 is treated as never set, so the default 1.5 is written and returned; a
            // saved 0 cannot survive a reload.
            if(sensibilitySensor == 0f)
            {
                Debug.Log("Init for the first time, the sensibility of sensor !");
                SetSensibilitySensor(1.5f);
            }
        }
        return sensibilitySensor;
    }

    public void SetSensibilitySensor(float p_sensibilitySensor)
    {
        sensibilitySensor = p_sensibilitySensor;
        PlayerPrefs.SetFloat(Config.PLAYER_SENSIBILITY_SENSOR, sensibilitySensor);
    }

    public float GetSensibilityCamera()
    {
        if (sensibilityCamera == -1f)
        {
            sensibilityCamera = PlayerPrefs.GetFloat(Config.PLAYER_SENSIBILITY_CAMERA);
            if (sensibilityCamera == 0f)
            {
                Debug.Log("Init for the first time, the sensibility of camera !");
                SetSensibilityCamera(10f);
            }
        }
        return sensibilityCamera;
    }

    public void SetSensibilityCamera(float p_sensibilityCamera)
    {
        sensibilityCamera = p_sensibilityCamera;
        PlayerPrefs.SetFloat(Config.PLAYER_SENSIBILITY_CAMERA, sensibilityCamera);
    }

    public float GetSensibilityBall ()
    {
        if (sensibilityBall == -1f)
        {
            sensibilityBall = PlayerPrefs.GetFloat (Config.PLAYER_SENSIBILITY_BALL);
            if(sensibilityBall == 0f)
            {
                Debug.Log("Init for the first time, the sensibility of joystick !");
                // Same first-run rule as the sensor: a missing or zero value becomes 400.
                SetSensibilityBall(400f);
            }
        }
        return sensibilityBall;
    }

    public void SetSensibilityBall(float p_sensibilityBall)
    {
        sensibilityBall = p_sensibilityBall;
        PlayerPrefs.SetFloat(Config.PLAYER_SENSIBILITY_BALL, sensibilityBall);
    }

    public bool GetInversionCamera()
    {
        if(inversionCamera == -1)
        {
            inversionCamera = PlayerPrefs.GetInt(Config.PLAYER_INVERSION_CAMERA);
        }

        // Any stored value other than 0 counts as inverted.
        if(inversionCamera == 0)
        {
            return false;
        }
        return true;
    }

    private void SetInversionCamera(int p_inversionCamera)
    {
        inversionCamera = p_inversionCamera;
        PlayerPrefs.SetInt(Config.PLAYER_INVERSION_CAMERA, inversionCamera);
    }

    /// <summary>
    /// The bool overload is the public entry; it stores 1 or 0 through the private int overload.
    /// </summary>
    public void SetInversionCamera(bool p_inversionCamera)
    {
        if(p_inversionCamera)
        {
            SetInversionCamera(1);
        }
        else
        {
            SetInversionCamera(0);
        }
    }

    public bool GetSoundMusic()
    {
        if(soundMusic == -1)
        {
            // Defaults to 1 when the key is missing, so music starts enabled; any stored value
            // other than 1 reads as off.
            soundMusic = PlayerPrefs.GetInt(Config.PLAYER_SOUND_MUSIC, 1);
        }

        if(soundMusic == 1)
        {
            return true;
        }
        return false;
    }

    private void SetSoundMusic(int p_soundMusic)
    {
        soundMusic = p_soundMusic;
        PlayerPrefs.SetInt(Config.PLAYER_SOUND_MUSIC, soundMusic);
    }

    public void SetSoundMusic(bool p_soundMusic)
    {
        if(p_soundMusic)
        {
            SetSoundMusic(1);
        }
        else
        {
            SetSoundMusic(0);
        }
    }
    
    public bool GetSoundAmbient()
    {
        if(soundAmbient == -1)
        {
            // Same default and rule as the music setting.
            soundAmbient = PlayerPrefs.GetInt(Config.PLAYER_SOUND_AMBIENT, 1);
        }

        if(soundAmbient == 1)
        {
            return true;
        }
        return false;
    }

    private void SetSoundAmbient(int p_soundAmbient)
    {
        soundAmbient = p_soundAmbient;
        PlayerPrefs.SetInt(Config.PLAYER_SOUND_AMBIENT, soundAmbient);
    }

    public void SetSoundAmbient(bool p_soundAmbient)
    {
        if(p_soundAmbient)
        {
            SetSoundAmbient(1);
        }
        else
        {
            SetSoundAmbient(0);
        }
    }
}

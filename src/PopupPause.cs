/*
 * Runs the in-game pause popup and its settings page, which share one panel and swap by animation.
 * Start fills localized texts, world and star info and control values from BallPlayerPrefs,
 * collapses the settings widgets and reveals the pause widgets. The settings button hides the
 * pause widgets and shows the settings ones half a second later; back saves and reverses this. The
 * chosen gameplay is kept in a field until Dismiss or back writes it to the prefs. Quit and replay
 * open a PopupSimple confirmation whose callbacks call the game manager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;


/// <summary>
/// Script attaché au popup pause.
/// </summary>
public class PopupPause : BallPopup
{
    // Texts.
    public TextMeshProUGUI textPause;
    public TextMeshProUGUI textTitleWorld;

    // Images.
    public GameObject imageWorld1;
    public Image imageWorld2;

    // Stars.
    public TextMeshProUGUI textTotalStars;
    public Image imageTotalStars;

    // Buttons.
    public Button buttonQuit;
    public Button buttonReplay;
    public Button buttonPlay;
    public Button buttonSettings;
    public Button buttonHelp;

    // Settings texts.
    public TextMeshProUGUI textSettings;
    public TextMeshProUGUI textSensibilityBall;
    public TextMeshProUGUI textSensibilityCamera;
    public TextMeshProUGUI textSensibilitySensor;

    // Settings toggle button.
    public Slider sliderSensor;
    public Slider sliderBall;
    public Slider sliderCamera;
    public Toggle checkBoxInversionCamera;
    public Toggle checkBoxSensor;
    public Toggle checkBoxTouch;

    // Settings buttons.
    public Button buttonBack;
    public Button buttonRecalibrate;
    public Button buttonSoundMusic;
    public Button buttonSoundAmbient;
    public Button buttonClearAllDatas;

    // Couche des groupes de gameplay de l'utilisateur.
    private int gameplay;

    // Valeurs constantes des fenêtres visibles.
    private static int POPUP_PAUSE = 0;
    private static int POPUP_SETTINGS = 1;

    // Couche des groupes.
    public GameObject panelPause;
    public GameObject panelSettings;

    // Sprites des sons.
    public Sprite spriteSoundMusicOn;
    public Sprite spriteSoundMusicOff;
    public Sprite spriteSoundAmbientOn;
    public Sprite spriteSoundAmbientOff;

    /// <summary>
    /// Which page is showing; set as soon as a swap is requested, before the delayed show runs, and
    /// read only by HideSensorAndTouch.
    /// </summary>
    private int visiblePopup = POPUP_PAUSE;

    void Start()
    {
        base.Start();

        // TEXTS EN FUNCTION DE LA LANGUE.
        textPause.text = LocalizationManager.GetInstance().Value("PopupPauseTitle");
        textSettings.text = LocalizationManager.GetInstance().Value("PopupSettingsTitle");
        checkBoxSensor.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.GetInstance().Value("RadioBoxSensor");
        checkBoxTouch.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.GetInstance().Value("RadioBoxTouch");
        checkBoxInversionCamera.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.GetInstance().Value("RadioBoxCameraVertical");
        textSensibilitySensor.text = LocalizationManager.GetInstance().Value("LabelSensitivitySensor");
        textSensibilityBall.text = LocalizationManager.GetInstance().Value("LabelSensitivityTouch");
        textSensibilityCamera.text = LocalizationManager.GetInstance().Value("LabelSensitivityCamera");
        buttonRecalibrate.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.GetInstance().Value("ButtonRecalibrateSensor");
        buttonBack.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.GetInstance().Value("ButtonSave");

        // VISIBILITY DES OBJETS.
        ShowPause();

        // SCALE ANIMATION.
        textSettings.GetComponent<UIScaleAnimation>().HideImmediate();
        checkBoxSensor.GetComponent<UIScaleAnimation>().HideImmediate();
        checkBoxTouch.GetComponent<UIScaleAnimation>().HideImmediate();
        textSensibilityBall.GetComponent<UIScaleAnimation>().HideImmediate();
        textSensibilityCamera.GetComponent<UIScaleAnimation>().HideImmediate();
        sliderBall.GetComponent<UIScaleAnimation>().HideImmediate();
        sliderCamera.GetComponent<UIScaleAnimation>().HideImmediate();
        textSensibilitySensor.GetComponent<UIScaleAnimation>().HideImmediate();
        buttonRecalibrate.GetComponent<UIButtonAnimation>().HideImmediate();
        sliderSensor.GetComponent<UIScaleAnimation>().HideImmediate();
        checkBoxInversionCamera.GetComponent<UIScaleAnimation>().HideImmediate();

        // BUTTON ANIMATION.
        buttonBack.GetComponent<UIButtonAnimation>().HideImmediate();
        buttonSoundMusic.GetComponent<UIButtonAnimation>().HideImmediate();
        buttonSoundAmbient.GetComponent<UIButtonAnimation>().HideImmediate();
        buttonClearAllDatas.GetComponent<UIButtonAnimation>().HideImmediate();

        // Recupere les données sur les mondes.
        WorldManager worldsManager = WorldManager.GetInstance();
        World currentWorld = worldsManager.currentWorld;
        Level currentLevel = worldsManager.currentLevel;

        // Première partie : image si petit cadre ou de grand cadre. Second texte différent.
        if (currentWorld != null)
        {
            // Loads a sprite by world number, so world 3 reads "ImagesWorld/world_3" from a
            // Resources folder.
            imageWorld2.sprite = (Sprite)Resources.Load("ImagesWorld/world_" + currentWorld.number, typeof(Sprite));
            textTitleWorld.text = currentWorld.name;
        }

        // Second cadre de données.
        if (currentLevel != null)
        {
            // Replaces the world-only title with "world / level"; a world named Forest and a level
            // named 2 give "Forest / 2".
            textTitleWorld.text = currentWorld.name + " / " + currentLevel.name;
        }

        // Le total des étoiles en dessous.
        textTotalStars.text = (User.GetInstance().nbMiniStars + "/" +
        WorldManager.GetInstance().worlds.GetTotalStars());


        // SETTINGS QUERY.
        sliderSensor.minValue = 1f;
        // Unity clamps a slider value to the range in force when it is set, so each range is set
        // before the stored value; set first under a 0–1 range, a stored ball sensitivity of 400
        // would become 1.
        sliderSensor.maxValue = 2f;
        sliderSensor.value = (BallPlayerPrefs.GetInstance().GetSensibilitySensor());

        sliderBall.minValue = 300;
        sliderBall.maxValue = 500;
        sliderBall.value = (BallPlayerPrefs.GetInstance().GetSensibilityBall());

        sliderCamera.minValue = 5;
        sliderCamera.maxValue = 15;
        sliderCamera.value = (BallPlayerPrefs.GetInstance().GetSensibilityCamera());

        checkBoxInversionCamera.isOn = (BallPlayerPrefs.GetInstance().GetInversionCamera());

        // GAMEPLAY.
        gameplay = BallPlayerPrefs.GetInstance().GetGameplay();

        // Exactly one of the two mode boxes is checked to match the stored mode; any value other
        // than touch counts as sensor.
        if (gameplay == Config.GAMEPLAY_TOUCH)
        {
            checkBoxSensor.isOn = false;
            checkBoxTouch.isOn = true;
        }
        else
        {
            checkBoxSensor.isOn = true;
            checkBoxTouch.isOn = false;
        }

        // ============= LISTENER DANS SETTINGS ===============
        checkBoxInversionCamera.onValueChanged.AddListener((a) => ToggleInversionCameraClicked());
        checkBoxSensor.onValueChanged.AddListener((a) => ToggleSensorClicked());
        checkBoxTouch.onValueChanged.AddListener((a) => ToggleTouchClicked());

        UpdateButtonsSound();
    }

    /// <summary>
    /// Shows the on or off icon for music and ambient sound from the stored flags; called at start
    /// and after each sound toggle.
    /// </summary>
    private void UpdateButtonsSound()
    {
        bool soundMusic = BallPlayerPrefs.GetInstance().GetSoundMusic();
        if (soundMusic)
        {
            buttonSoundMusic.image.sprite = spriteSoundMusicOn;
        }
        else
        {
            buttonSoundMusic.image.sprite = spriteSoundMusicOff;
        }

        bool soundAmbient = BallPlayerPrefs.GetInstance().GetSoundAmbient();
        if (soundAmbient)
        {
            buttonSoundAmbient.image.sprite = spriteSoundAmbientOn;
        }
        else
        {
            buttonSoundAmbient.image.sprite = spriteSoundAmbientOff;
        }
    }

    /// <summary>
    /// Shows the sensitivity controls for the current mode: touch mode shows the ball and camera
    /// labels and sliders, sensor mode the sensor label, slider and recalibrate button. With
    /// hideOther true, the other group is hidden first (0.05–0.2 s) and the shown group follows
    /// (0.2–0.35 s), so the swap reads in order.
    /// </summary>
    private void ShowSensorOrTouch(bool hideOther)
    {
        if (gameplay == Config.GAMEPLAY_TOUCH)
        {
            if (hideOther)
            {
                textSensibilitySensor.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.05f);
                sliderSensor.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.1f);
                buttonRecalibrate.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.15f);
            }

            textSensibilityBall.GetComponent<UIScaleAnimation>().Invoke("Show", 0.2f);
            textSensibilityCamera.GetComponent<UIScaleAnimation>().Invoke("Show", 0.25f);
            sliderBall.GetComponent<UIScaleAnimation>().Invoke("Show", 0.3f);
            sliderCamera.GetComponent<UIScaleAnimation>().Invoke("Show", 0.35f);
        }
        else
        {
            if (hideOther)
            {
                textSensibilityBall.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.05f);
                textSensibilityCamera.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.1f);
                sliderBall.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.15f);
                sliderCamera.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.2f);
            }
            textSensibilitySensor.GetComponent<UIScaleAnimation>().Invoke("Show", 0.25f);
            sliderSensor.GetComponent<UIScaleAnimation>().Invoke("Show", 0.3f);
            buttonRecalibrate.GetComponent<UIButtonAnimation>().Invoke("Show", 0.35f);
        }
    }

    /// <summary>
    /// Hides both groups, since either may be showing; the delays start at 0.2 s to fall after the
    /// checkboxes hidden at 0.05–0.15 s in HideSettings.
    /// </summary>
    private void HideSensorOrTouch()
    {
        textSensibilityBall.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.2f);
        textSensibilityCamera.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.25f);
        sliderBall.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.3f);
        sliderCamera.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.35f);

        textSensibilitySensor.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.25f);
        buttonRecalibrate.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.3f);
        sliderSensor.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.35f);
    }


    /// <summary>
    /// Hides both sensitivity groups, but only while the settings page is marked visible.
    /// </summary>
    private void HideSensorAndTouch()
    {
        if (visiblePopup == POPUP_SETTINGS)
        {
            textSensibilityBall.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.05f);
            textSensibilityCamera.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.1f);
            sliderBall.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.15f);
            sliderCamera.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.2f);

            textSensibilitySensor.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.25f);
            buttonRecalibrate.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.3f);
            sliderSensor.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.35f);
        }
    }

    /// <summary>
    /// Switches mode only when the checked box differs from the current mode, so events from a box
    /// being unchecked, or repeats, change nothing. The sensor box is tested first. From touch,
    /// checking sensor sets gameplay to sensor and calls ShowSensorOrTouch(true), which hides the
    /// touch controls and then shows the sensor ones.
    /// </summary>
    public void OnValueChanged()
    {
        bool wantToChange = false;
        // Le joueur veut jouer avec le capteur.
        if (checkBoxSensor.isOn && gameplay != Config.GAMEPLAY_SENSOR)
        {
            gameplay = Config.GAMEPLAY_SENSOR;
            wantToChange = true;
        }
        // Le joueur veut surfer avec le touch.
        else if (checkBoxTouch.isOn && gameplay != Config.GAMEPLAY_TOUCH)
        {
            gameplay = Config.GAMEPLAY_TOUCH;
            wantToChange = true;
        }
        if (wantToChange)
        {
            ShowSensorOrTouch(true);
        }
    }

    public void ToggleSensorClicked()
    {
        audioManager.PlayButtonPopupSound();
        OnValueChanged();
    }

    public void ToggleTouchClicked()
    {
        audioManager.PlayButtonPopupSound();
        OnValueChanged();
    }

    public void ToggleInversionCameraClicked()
    {
        audioManager.PlayButtonPopupSound();
    }

    public void SliderOnValueChanged()
    {

    }

    /// <summary>
    /// Saves the sliders, camera inversion and mode before closing. Because it is declared with
    /// new, a call through a BallPopup reference runs the base Dismiss and skips this saving.
    /// </summary>
    public new void Dismiss()
    {
        // Save Setting
        BallPlayerPrefs.GetInstance().SetSensibilitySensor(sliderSensor.value);
        BallPlayerPrefs.GetInstance().SetSensibilityBall(sliderBall.value);
        BallPlayerPrefs.GetInstance().SetSensibilityCamera(sliderCamera.value);
        BallPlayerPrefs.GetInstance().SetInversionCamera(checkBoxInversionCamera.isOn);
        BallPlayerPrefs.GetInstance().SetGameplay(gameplay);
        base.Dismiss();
    }

    public void ButtonClickRecalibrate()
    {
        audioManager.PlayButtonPopupSound();
        gameManager.SensorRecalibrate();
    }

    /// <summary>
    /// Flips the stored music flag, updates the icon, then reads the flag back to start or stop
    /// every music source.
    /// </summary>
    public void ButtonClickSoundMusic()
    {
        audioManager.PlayButtonPopupSound();
        BallPlayerPrefs.GetInstance().SetSoundMusic(!BallPlayerPrefs.GetInstance().GetSoundMusic());
        UpdateButtonsSound();
        if (BallPlayerPrefs.GetInstance().GetSoundMusic())
        {
            audioManager.StartAllSoundsMusic();
        }
        else
        {
            audioManager.StopAllSoundsMusic();
        }
    }

    /// <summary>
    /// Same pattern as music: flip the stored ambient flag, update its icon, then start or stop
    /// ambient sounds.
    /// </summary>
    public void ButtonClickSoundAmbient()
    {
        audioManager.PlayButtonPopupSound();
        BallPlayerPrefs.GetInstance().SetSoundAmbient(!BallPlayerPrefs.GetInstance().GetSoundAmbient());
        UpdateButtonsSound();
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            audioManager.StartAllSoundsAmbient();
        }
        else
        {
            audioManager.StopAllSoundsAmbient();
        }
    }

    public void ButtonClickQuit()
    {
        audioManager.PlayButtonPopupSound();

        // Creation du popup.
        PopupSimple popupSimple = gameManager.CreateSimplePopup();
        popupSimple.title = LocalizationManager.GetInstance().Value("PopupQuit");
        popupSimple.message = LocalizationManager.GetInstance().Value("PopupQuitDescription");
        popupSimple.messageButtonLeft = LocalizationManager.GetInstance().Value("PopupQuitLeftButton");
        popupSimple.messageButtonRight = LocalizationManager.GetInstance().Value("PopupQuitRightButton");
        popupSimple.delegateClickYes = delegate() {
            popupSimple.Dismiss();
            gameManager.BackToWorld();
        };
        popupSimple.delegateClickNo = delegate() {
            popupSimple.Dismiss();
        };
    }

    public void ButtonClickReply()
    {
        audioManager.PlayButtonPopupSound();

        // Creation du popup.
        PopupSimple popupSimple = gameManager.CreateSimplePopup();
        popupSimple.title = LocalizationManager.GetInstance().Value("PopupRestartTitle");
        popupSimple.message = LocalizationManager.GetInstance().Value("PopupRestartDescription");
        popupSimple.messageButtonLeft = LocalizationManager.GetInstance().Value("PopupRestartLeftButton");
        popupSimple.messageButtonRight = LocalizationManager.GetInstance().Value("PopupRestartRightButton");
        popupSimple.delegateClickYes = delegate() {
            popupSimple.Dismiss();
            gameManager.RestartWorld();
        };
        popupSimple.delegateClickNo = delegate() {
            popupSimple.Dismiss();
        };
    }

    public void ButtonClickPlay()
    {
        audioManager.PlayButtonPopupSound();
        Dismiss();
    }

    /// <summary>
    /// The pause widgets hide over 0.05–0.5 s, and ShowSettings is invoked at 0.5 s, so the
    /// settings reveal starts as the last pause button is told to hide.
    /// </summary>
    public void ButtonClickSettings()
    {
        audioManager.PlayButtonPopupSound();
        HidePause();
        Invoke("ShowSettings", 0.5f);
        visiblePopup = POPUP_SETTINGS;
    }

    public void ButtonClickHelp()
    {
        audioManager.PlayButtonPopupSound();
        ArrayList tips;
        // In DEV_MODE every tip is listed; otherwise only tips already marked viewed.
        if (Config.DEV_MODE)
            tips = Tip.getTips(Tip.TipState.All);
        else
            tips = Tip.getTips(Tip.TipState.Viewed);

        gameManager.CreatePopupTuto(tips, true, false);
    }

    /// <summary>
    /// Saves the same values as Dismiss, then swaps back to the pause page with the same 0.5 s gap
    /// as the settings button.
    /// </summary>
    public void ButtonClickBack()
    {
        audioManager.PlayButtonPopupSound();
        BallPlayerPrefs.GetInstance().SetSensibilitySensor(sliderSensor.value);
        BallPlayerPrefs.GetInstance().SetSensibilityBall(sliderBall.value);
        BallPlayerPrefs.GetInstance().SetSensibilityCamera(sliderCamera.value);
        BallPlayerPrefs.GetInstance().SetInversionCamera(checkBoxInversionCamera.isOn);
        BallPlayerPrefs.GetInstance().SetGameplay(gameplay);
        HideSettings();
        Invoke("ShowPause", 0.5f);
        visiblePopup = POPUP_PAUSE;
    }

    /// <summary>
    /// Erases every PlayerPrefs key, including settings and progress, then quits the application.
    /// </summary>
    public void ButtonClickClearAllDatas()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    /*********************** ANIMATION *****************************/
    private void ShowPause()
    {
        // Logs an analytics event each time the pause page is shown, including the first time from
        // Start.
        GAUtils.GetInstance().Event("screen_pause");

        textPause.GetComponent<UIScaleAnimation>().Invoke("Show", 0.05f);
        textTitleWorld.GetComponent<UIScaleAnimation>().Invoke("Show", 0.1f);

        imageWorld1.GetComponent<UIScaleAnimation>().Invoke("Show", 0.15f);

        textTotalStars.GetComponent<UIScaleAnimation>().Invoke("Show", 0.2f);
        imageTotalStars.GetComponent<UIScaleAnimation>().Invoke("Show", 0.25f);

        buttonHelp.GetComponent<UIButtonAnimation>().Invoke("Show", 0.3f);
        buttonQuit.GetComponent<UIButtonAnimation>().Invoke("Show", 0.35f);
        buttonReplay.GetComponent<UIButtonAnimation>().Invoke("Show", 0.4f);
        buttonPlay.GetComponent<UIButtonAnimation>().Invoke("Show", 0.45f);
        buttonSettings.GetComponent<UIButtonAnimation>().Invoke("Show", 0.5f);
    }

    private void HidePause()
    {
        textPause.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.05f);
        textTitleWorld.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.1f);

        imageWorld1.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.15f);

        textTotalStars.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.2f);
        imageTotalStars.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.25f);

        buttonHelp.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.3f);
        buttonQuit.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.35f);
        buttonReplay.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.4f);
        buttonPlay.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.45f);
        buttonSettings.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.5f);
    }

    /// <summary>
    /// Logs an analytics event, then reveals the header and mode boxes, the current mode's controls
    /// at 0.2–0.35 s, then inversion and the bottom buttons. The clear-data button appears only in
    /// DEV_MODE.
    /// </summary>
    private void ShowSettings()
    {
        GAUtils.GetInstance().Event("screen_settings");

        textSettings.GetComponent<UIScaleAnimation>().Invoke("Show", 0.05f);
        checkBoxSensor.GetComponent<UIScaleAnimation>().Invoke("Show", 0.1f);
        checkBoxTouch.GetComponent<UIScaleAnimation>().Invoke("Show", 0.15f);

        ShowSensorOrTouch(false);

        checkBoxInversionCamera.GetComponent<UIScaleAnimation>().Invoke("Show", 0.4f);

        buttonBack.GetComponent<UIButtonAnimation>().Invoke("Show", 0.45f);
        buttonSoundMusic.GetComponent<UIButtonAnimation>().Invoke("Show", 0.45f);
        buttonSoundAmbient.GetComponent<UIButtonAnimation>().Invoke("Show", 0.45f);
        
        if (Config.DEV_MODE)
            buttonClearAllDatas.GetComponent<UIButtonAnimation>().Invoke("Show", 0.5f);
    }

    /// <summary>
    /// Mirrors ShowSettings with the same delays, so every widget it showed is hidden again.
    /// </summary>
    private void HideSettings()
    {
        textSettings.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.05f);
        checkBoxSensor.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.1f);
        checkBoxTouch.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.15f);

        HideSensorOrTouch();

        checkBoxInversionCamera.GetComponent<UIScaleAnimation>().Invoke("Hide", 0.4f);

        buttonBack.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.45f);
        buttonSoundMusic.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.45f);
        buttonSoundAmbient.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.45f);
        if (Config.DEV_MODE)
            buttonClearAllDatas.GetComponent<UIButtonAnimation>().Invoke("Hide", 0.5f);
    }
}

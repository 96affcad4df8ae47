/*
 * Start popup whose Go button plays a sound, recalibrates the sensor through gameManager, then
 * calls the delegate set by the caller, if any.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupGo : BallPopup {
    public delegate void ClickGo();
    public ClickGo delegateClickGo;
    public Button buttonGo;
    public TextMeshProUGUI textGo;
    public TextMeshProUGUI textMessage;

    // Use this for initialization
    void Start()
    {
        base.Start();

        LocalizationManager localizationManager = LocalizationManager.GetInstance();
        textGo.text = localizationManager.Value("PopupGoButtonGo");
        textMessage.text = localizationManager.Value("PopupGoMessage1");
    }

    public void Go()
    {
        audioManager.PlayButtonPopupSound();

        // Recalibration happens before the delegate runs, so whatever the delegate starts follows
        // it.
        gameManager.SensorRecalibrate();

        if (delegateClickGo != null)
        {
            delegateClickGo();
        }
    }
}

/*
 * Game-over popup that fills its four labels from LocalizationManager in Start. It hands Retry and
 * Quit presses to delegates set by whoever opened it.
 */
using UnityEngine;
using TMPro;

public class PopupGameOver : BallPopup {
    public delegate void ClickRetry();
    public ClickRetry delegateClickRetry;

    public delegate void ClickQuit();
    public ClickQuit delegateClickQuit;

    public TextMeshProUGUI textTitle;
    public TextMeshProUGUI textMessage;
    public TextMeshProUGUI textRetry;
    public TextMeshProUGUI textQuit;

    // Use this for initialization
    void Start()
    {
        base.Start();

        LocalizationManager localizationManager = LocalizationManager.GetInstance();

        textTitle.text = localizationManager.Value("PopupGameOver");


        // Integer Random.Range excludes the upper bound, so this picks 1 to 4, which selects
        // PopupGameOverDescription1 to PopupGameOverDescription4.
        int messageRandom = UnityEngine.Random.Range(1, 5);
        textMessage.text = localizationManager.Value("PopupGameOverDescription"+messageRandom);
        textRetry.text = localizationManager.Value("PopupGameOverButtonRetry");
        textQuit.text = localizationManager.Value("PopupGameOverButtonQuit");
    }

    public void Retry()
    {

        audioManager.PlayButtonPopupSound();

        // With no delegate assigned, the button only plays its sound.
        if (delegateClickRetry != null)
        {
            delegateClickRetry();
        }
    }

    public void Quit()
    {
        audioManager.PlayButtonPopupSound();

        if (delegateClickQuit != null)
        {
            delegateClickQuit();
        }
    }
}

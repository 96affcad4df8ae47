/*
 * End-of-level popup that reveals the title and the earned stars on a timer. After four seconds it
 * shows either an interstitial ad or the Replay and Next buttons. When ads can be shown, Start
 * points the ad close callback at ShowButtons, so the buttons appear once the ad is closed. Stars
 * are also sent to analytics for levels numbered above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GarmeTo;

public class PopupLevelFinish : BallPopup {

    public TextMeshProUGUI textTitle;
    public Image imageStar1;
    public Image imageStar2;
    public Image imageStar3;
    public Button buttonReplay;
    public Button buttonNext;

    public Sprite starOn;
    public Sprite starOff;
    /// <summary>
    /// A value of 1 or 2 lights the first one or two stars, only exactly 3 lights the third, and 0
    /// or less leaves all of them off.
    /// </summary>
    public int nbStars;


    // Use this for initialization
    protected void Start()
    {
        base.Start();

        LocalizationManager localizationManager = LocalizationManager.GetInstance();

        textTitle.text = localizationManager.Value("PopupLevelCompleteTitle");


        AdsUtils adsUtils = AdsUtils.GetInstance();
        if (adsUtils.CanShowAds())
        {
            adsUtils.delegateOnCloseAds = delegate ()
            {
                ShowButtons();
            };
        }

        // Everything starts hidden so the timed Show calls below reveal it step by step.
        textTitle.GetComponent<UIScaleAnimation>().HideImmediate();
        imageStar1.GetComponent<UIScaleAnimation>().HideImmediate();
        imageStar2.GetComponent<UIScaleAnimation>().HideImmediate();
        imageStar3.GetComponent<UIScaleAnimation>().HideImmediate();

        buttonReplay.GetComponent<UIButtonAnimation>().HideImmediate();
        buttonNext.GetComponent<UIButtonAnimation>().HideImmediate();

        imageStar1.sprite = starOff;
        imageStar2.sprite = starOff;
        imageStar3.sprite = starOff;

        if (nbStars > 0)
        {
            if (nbStars >= 1)
            {
                // Invoke finds methods by name string, so renaming PlayStartFinishLevelStar, Show
                // or ShowAds stops these calls. The sound delays of 1.5, 2 and 2.5 s match the
                // Show delays of the three star images.
                audioManager.Invoke("PlayStartFinishLevelStar", 1.5f);
                imageStar1.sprite = starOn;
            }
            if (nbStars >= 2)
            {
                audioManager.Invoke("PlayStartFinishLevelStar", 2f);
                imageStar2.sprite = starOn;
            }
            if (nbStars == 3)
            {
                audioManager.Invoke("PlayStartFinishLevelStar", 2.5f);
                imageStar3.sprite = starOn;
            }
        }

        textTitle.GetComponent<UIScaleAnimation>().Invoke("Show", 0.5f);
        imageStar1.GetComponent<UIScaleAnimation>().Invoke("Show", 1.5f);
        imageStar2.GetComponent<UIScaleAnimation>().Invoke("Show", 2f);
        imageStar3.GetComponent<UIScaleAnimation>().Invoke("Show", 2.5f);

        Invoke("ShowAds", 4);

        // Send Stats GA
        WorldManager worldManager = WorldManager.GetInstance();
        if (worldManager.currentLevel != null && worldManager.currentLevel.number > 0)
        {
            GAUtils.GetInstance().EventLevelFinished(worldManager.currentLevel, nbStars, worldManager.currentWorld);
        }
    }

    public void ShowAds()
    {
        AdsUtils adsUtils = AdsUtils.GetInstance();
        // If ads are allowed but none is ready, the buttons appear at once instead of waiting for
        // the close callback.
        if (adsUtils.CanShowAds() && adsUtils.adsReady)
        {
            adsUtils.ShowInterstitial();
        }
        else
        {
            ShowButtons();
        }
    }

    public void ShowButtons()
    {
        buttonReplay.GetComponent<UIButtonAnimation>().Show();
        buttonNext.GetComponent<UIButtonAnimation>().Show();
    }

    public void Menu()
    {
        gameManager.BackToWorld();
        audioManager.PlayButtonPopupSound();
    }

    public void Retry()
    {
        gameManager.RestartWorld();
        audioManager.PlayButtonPopupSound();
    }
}

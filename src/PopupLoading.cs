/*
 * Loading popup that shows a localized title and, when EndLoading is called, runs delegateOnFinish
 * if one is set. UILevel sets it to load the chosen level's scene.
 */
using UnityEngine;
using TMPro;

public class PopupLoading : BallPopup {


    public delegate void OnFinish();
    public OnFinish delegateOnFinish = null;

    public TextMeshProUGUI textTitle;


    // Use this for initialization
    void Start()
    {
        base.Start();

        LocalizationManager localizationManager = LocalizationManager.GetInstance();
        textTitle.text = localizationManager.Value("PopupLoadingTitle");
    }

    public void EndLoading()
    {
        if (this.delegateOnFinish != null)
        {
            this.delegateOnFinish();
        }
    }

}

/*
 * Shows a title, a message and up to three buttons from strings set by the caller before Start
 * runs, and reports left and right clicks through optional delegates. Closing is left to the
 * delegates, which decide whether to dismiss.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Script attaché à un popup simple avec titre, message et boutons.
/// </summary>
public class PopupSimple : BallPopup
{
    public delegate void ClickNo();
    public delegate void ClickYes();

    public ClickYes delegateClickYes;
    public ClickNo delegateClickNo;

    public TextMeshProUGUI textTitle;
    public TextMeshProUGUI textMessage;
    public Button buttonLeft;
    public Button buttonRight;
    public Button buttonCenter;
    public string title;
    public string message;
    public string messageButtonLeft;
    public string messageButtonRight;
    public string messageButtonCenter;

    void Start()
    {
        base.Start();

        // A null title or message keeps the text already in the prefab.
        if (title != null) textTitle.text = title;
        if (message != null) textMessage.text = message;

        // A button is activated only when its label is non-null and non-empty; otherwise it keeps
        // its prefab active state.
        if ((messageButtonLeft != null) && !messageButtonLeft.Equals(string.Empty))
        {
            buttonLeft.gameObject.SetActive(true);
            buttonLeft.GetComponentInChildren<TextMeshProUGUI>().text = messageButtonLeft;
        }
        if ((messageButtonRight != null) && !messageButtonRight.Equals(string.Empty))
        {
            buttonRight.gameObject.SetActive(true);
            buttonRight.GetComponentInChildren<TextMeshProUGUI>().text = messageButtonRight;
        }
        if ((messageButtonCenter != null) && !messageButtonCenter.Equals(string.Empty))
        {
            buttonCenter.gameObject.SetActive(true);
            buttonCenter.GetComponentInChildren<TextMeshProUGUI>().text = messageButtonCenter;
        }

    }

    public void No()
    {
        audioManager.PlayButtonPopupSound();
        // Without a delegate the click only plays a sound and the popup stays open.
        if (delegateClickNo != null) delegateClickNo();
    }

    public void Yes()
    {
        audioManager.PlayButtonPopupSound();
        if (delegateClickYes != null) delegateClickYes();
    }
}

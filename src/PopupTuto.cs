/*
 * Pages through a list of tips, showing one tip's title, text and image at a time with previous,
 * next and OK buttons. A page change updates the index and buttons at once, then starts the
 * animator's fade-out. EndFadeOut loads the new tip and fades in, so the text swaps while it is
 * hidden. With saveIfView set, each shown tip is marked viewed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

/// <summary>
/// Script attaché au popup tuto.
/// </summary>
public class PopupTuto : BallPopup {

	public ArrayList tips;

	public TextMeshProUGUI title;
	public TextMeshProUGUI content;
	public Image image;
	public Button buttonPrevious;
	public Button buttonOk;
	public Button buttonNext;

	public bool buttonOkShow;
	public bool saveIfView;

	private int currentTip;

	protected void Start()
    {
		base.Start ();

		// With a single tip there is nothing to page through, so OK is shown from the start.
		if (tips.Count == 1)
			buttonOkShow = true;

		UpdateVisibilityButtons (false);
		UpdateTipUI ();
	}

	private void UpdateTipUI()
	{
		// Logs analytics for the tip before the null check, so an empty entry still reaches the
		// event call.
		Tip tip = (Tip)tips[currentTip];
        GAUtils.GetInstance().EventTutorialShowed(tip);
		if (tip != null) 
		{
			this.title.text = tip.title;
			this.content.text = tip.content;
			this.image.sprite = (Sprite)Resources.Load(tip.image, typeof(Sprite));
			if ( saveIfView )
				tip.view ();
		}	
	}

	public void EndFadeOut() 
	{
		UpdateTipUI ();		
		animator.SetBool ("fadeOut", false);
		animator.SetBool ("fadeIn", true);
	}

	public void ButtonClickPrevious()
	{
		if ( currentTip > 0) 
		{
			currentTip--;
			UpdateVisibilityButtons (true);
			animator.SetBool ("fadeOut", true);
			animator.SetBool ("fadeIn", false);
			audioManager.PlayButtonPopupSound ();
		}
	}

	public void ButtonClickOk()
	{
		Dismiss ();
		audioManager.PlayButtonPopupSound ();
	}

	public void ButtonClickNext()
	{
		if (currentTip < tips.Count - 1)
        {
			currentTip++;
			// Reaching the last tip turns OK on for good; going back keeps it visible. With three
			// tips, OK appears at index 2, where next is hidden.
			if ( currentTip >= tips.Count - 1)
            {
				buttonOkShow = true;
			}
			UpdateVisibilityButtons (true);
			animator.SetBool ("fadeOut", true);
			animator.SetBool ("fadeIn", false);
			audioManager.PlayButtonPopupSound ();
		}
	}

	/// <summary>
	/// Previous is hidden on the first tip and next on the last one. With animate false, as in
	/// Start, the buttons snap to their state.
	/// </summary>
	private void UpdateVisibilityButtons(bool animate)
    {
		if (currentTip == 0)
        {
			buttonPrevious.GetComponent<UIButtonAnimation> ().HideWithAnimate(animate);
		}
        else
        {
			buttonPrevious.GetComponent<UIButtonAnimation> ().ShowWithAnimate(animate);
		}
		if (currentTip == tips.Count - 1)
        {
			buttonNext.GetComponent<UIButtonAnimation> ().HideWithAnimate(animate);
		}
        else
        {
			buttonNext.GetComponent<UIButtonAnimation> ().ShowWithAnimate(animate);
		}

		if ( buttonOkShow ) 
		{
			buttonOk.GetComponent<UIButtonAnimation> ().ShowWithAnimate(animate);
		} 
		else 
		{
			buttonOk.GetComponent<UIButtonAnimation> ().HideWithAnimate(animate);
		}
	}
}

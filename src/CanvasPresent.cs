/*
 * Presentation canvas that cancels the running BallEventAnimation when skipped, but only after
 * EnabledSkip has run; it also sets a tabbar-hide animator flag and can destroy itself.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CanvasPresent : BallMonoBehaviour
{
    public TextMeshProUGUI title;
    Animator mAnimator;
    bool mEnabledSkip;

    void Start()
    {
        base.Start();
        mAnimator = GetComponent<Animator>();
    }

    public void EnabledSkip()
    {
        mEnabledSkip = true;
    }

    /// <summary>
    /// Cancels only an animation that exists and reports running.
    /// </summary>
    public void Skip()
    {
        if (mEnabledSkip)
        {
            var currentEventPresent = BallEventAnimation.SharedInstance();

            if (currentEventPresent != null && currentEventPresent.IsRunning())
            {
                currentEventPresent.Cancel();
            }
        }
    }

    public void HideTabbar()
    {
        mAnimator.SetBool("hide_tabbar", true);
    }

    public void DestroyCanvasPresent()
    {
        Destroy(gameObject);
    }
}

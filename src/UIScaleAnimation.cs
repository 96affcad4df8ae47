/*
 * Drives the attached Animator's "hide" bool so its state machine moves between shown and hidden
 * states.
 */
using UnityEngine;

public class UIScaleAnimation : MonoBehaviour {
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Hide()
    {
        animator.SetBool("hide", true);
    }

    public void HideImmediate()
    {
        // Jumping straight into the named state skips blending, and setting the bool afterwards
        // keeps the parameter consistent with that state.
        animator.Play("hide");
        animator.SetBool("hide", true);
    }

    public void Show()
    {
        animator.SetBool("hide", false);
    }

    public void ShowImmediate()
    {
        animator.Play("show");
        animator.SetBool("hide", false);
    }
}

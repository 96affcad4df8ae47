/*
 * Switches the sibling Animator between show and hide states through its "hide" bool, with the
 * Animator cached once in Awake.
 */
using UnityEngine;

public class UIFadeAnimation : MonoBehaviour {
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
        // Playing the state directly skips the transition, and setting the bool keeps the
        // parameter matching the state just entered.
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

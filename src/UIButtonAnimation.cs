/*
 * Drives a button's show and hide through the Animator's "hide" bool. The plain calls let the
 * state machine animate, and the Immediate ones jump straight to the end state. Awake caches the
 * Animator so these calls work, even when they are invoked on a delay.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Cet élément gère l'animation des boutons d'interface
/// en tenant compte de différents états.
/// </summary>
public class UIButtonAnimation : MonoBehaviour
{
    private Animator animator;

    void Awake()
    {
        // Get Animator;
        animator = GetComponent<Animator>();
    }

    public void HideWithAnimate(bool animate)
    {
        if (animate)
        {
            Hide();
        }
        else
        {
            HideImmediate();
        }
    }

    public void Hide()
    {
        animator.SetBool("hide", true);
    }

    public void HideImmediate()
    {
        // Jumping to the "hide" state and setting the bool together keeps the state machine from
        // transitioning back out.
        animator.Play("hide");
        animator.SetBool("hide", true);
    }

    public void ShowWithAnimate(bool animate)
    {
        if (animate)
        {
            Show();
        }
        else
        {
            ShowImmediate();
        }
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

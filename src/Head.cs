/*
 * Animates the robot head with Showing, Hiding and HidingFast flags; IsHeadOpen reads Showing,
 * which Open sets and Close clears.
 */
using UnityEngine;

public class Head : BallMonoBehaviour
{
    Animator animator;

    void Start()
    {
        base.Start();
        animator = GetComponent<Animator>();
    }

    public void Open()
    {
        animator.SetBool("Showing", true);
        animator.SetBool("Hiding", false);
        animator.SetBool("HidingFast", false);
    }

    /// <summary>
    /// Close sets only the hiding flag it needs and leaves the other as it was; Open clears both.
    /// </summary>
    public void Close(bool fast)
    {
        if (fast)
        {
            animator.SetBool("HidingFast", true);
        }
        else
        {
            animator.SetBool("Hiding", true);
        }

        animator.SetBool("Showing", false);
    }

    public bool IsHeadOpen()
    {
        return animator.GetBool("Showing");
    }

    public void PlaySound()
    {
        audioManager.PlayHeadSound();
    }
}

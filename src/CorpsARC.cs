/*
 * Opens or closes an animated part by setting the Open and Close animator flags as opposites;
 * PlaySound plays the capot sound through audioManager.
 */
using UnityEngine;

public class CorpsARC : BallMonoBehaviour
{
    Animator animator;

    void Start()
    {
        base.Start();
        animator = GetComponent<Animator>();
    }

    public void Open()
    {
        animator.SetBool("Open", true);
        animator.SetBool("Close", false);
    }

    public void Close()
    {
        animator.SetBool("Close", true);
        animator.SetBool("Open", false);
    }

    public void PlaySound()
    {
        audioManager.PlayCapotSound();
    }
}

/*
 * Toggles its Animator's opposed Up and Down bools, Open raising Up and Close raising Down; both
 * need Start's animator lookup to have run first.
 */
using UnityEngine;

public class CacheCou : MonoBehaviour
{
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Open()
    {
        animator.SetBool("Up", true);
        animator.SetBool("Down", false);
    }

    public void Close()
    {
        animator.SetBool("Down", true);
        animator.SetBool("Up", false);
    }
}

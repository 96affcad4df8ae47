/*
 * Dismiss sets the hide animator trigger; EndHiding then invokes the optional dismiss callback and
 * destroys the popup's GameObject.
 */
using UnityEngine;

public class BallPopup : BallMonoBehaviour
{
    public delegate void OnDismiss();

    public OnDismiss delegateOnDismiss;

    protected Animator animator;

    protected void Start()
    {
        base.Start();
        animator = GetComponent<Animator>();
    }

    public void Dismiss()
    {
        animator.SetTrigger("hide");
    }

    void EndHiding()
    {
        if(delegateOnDismiss != null)
        {
            delegateOnDismiss.Invoke();
        }

		Destroy(gameObject);
	}
}

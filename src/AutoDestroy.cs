/*
 * Destroys its own GameObject when it enters the trigger named GameOverCollider, and only while
 * activate is set.
 */
using UnityEngine;

public class AutoDestroy : BallMonoBehaviour
{
    public bool activate;

    public void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == "GameOverCollider" && this.activate)
        {
            Destroy(gameObject);
        }
    }
}

/*
 * Raises the ball's isInWindZone flag while the object named Ball is inside this trigger. Other
 * colliders are ignored.
 */
using UnityEngine;

public class ColliderVentil : BallMonoBehaviour
{
    public int windSpeed = 500;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public void OnTriggerEnter(Collider myTrigger)
    {
		if (myTrigger.gameObject.name == Config.BALL_NAME)
		{
			gameManager.GetControlBall().isInWindZone = true;
		}
    }

    public void OnTriggerExit(Collider myTrigger)
    {
		if (myTrigger.gameObject.name == Config.BALL_NAME) {
			gameManager.GetControlBall().isInWindZone = false;
		}
    }
}

/*
 * Raises the ball's isInWindZone flag when the object named Ball enters and clears it on exit; the
 * game state is not checked.
 */
using UnityEngine;

public class ColliderHelice : BallMonoBehaviour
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

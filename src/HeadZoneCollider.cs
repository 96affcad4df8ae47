/*
 * Each time the ball enters, the robot's head is toggled. If the head is open, it closes along
 * with CacheCou; otherwise both are opened.
 */
using UnityEngine;

public class HeadZoneCollider : BallMonoBehaviour {

	// Use this for initialization
	new void Start () {
		base.Start ();
	}
	public void OnTriggerEnter(Collider myTrigger) {
		if (myTrigger.gameObject.name == Config.BALL_NAME) {
			if(gameManager.GetRobot ().IsHeadOpen()){
				gameManager.GetRobot ().CloseHead ();
				gameManager.GetRobot ().CloseCacheCou ();
			}else if(!gameManager.GetRobot ().IsHeadOpen()){
				gameManager.GetRobot ().OpenHead ();
				gameManager.GetRobot ().OpenCacheCou ();
			}
		}
	}
}

/*
 * Keeps a pushable cube locked on X and Z until the ball is inside this trigger during play. The
 * cube then frees one horizontal axis, chosen from where the ball sits relative to the trigger,
 * and is locked again on exit.
 */
using UnityEngine;

public class ColliderCubeBlue : BallMonoBehaviour
{
	public enum MovingType{NOT_DEFINED, MOVING_X, MOVING_Y}

	public GameObject goCube;
	public bool isActive;

	public MovingType movingType;

	// Use this for initialization
	void Start ()
	{
        base.Start();

		if (isActive) 
		{
			goCube.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		UpdateMovingCollider (other);
	}

	public void OnTriggerStay(Collider other)
	{
		UpdateMovingCollider (other);
	}

	void UpdateMovingCollider(Collider otherTrigger)
	{
		if (isActive
			& gameManager.IsGame () && otherTrigger.gameObject.name == Config.BALL_NAME) {
			// The offset points from the ball to the trigger. For example, a trigger at (0,0,0)
			// and a ball at (1,0,-3) give (-1,0,3); because |z| > |x|, the cube may slide along Z
			// only.
			Vector3 diffVector = gameObject.transform.position - gameManager.GetBall ().transform.position;
			//Left or Right
			if (movingType == MovingType.NOT_DEFINED || movingType == MovingType.MOVING_Y) {
				if (Mathf.Abs (diffVector.z) > Mathf.Abs (diffVector.x)) {
					if (diffVector.z > 0) {
						goCube.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
					} else if (diffVector.z < 0) {
						goCube.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
					}
					return;
				}
			}
			//Front or Reverse
			if (movingType == MovingType.NOT_DEFINED || movingType == MovingType.MOVING_X) {
				if (diffVector.x > 0) {
					goCube.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				} else if (diffVector.x < 0) {
					goCube.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
		}
	}

	public void OnTriggerExit(Collider otherTrigger)
	{
		if (isActive
			& gameManager.IsGame () && otherTrigger.gameObject.name == Config.BALL_NAME) {
			// X, Z and rotation are locked again on exit, so the cube stays put until the ball
			// returns.
			goCube.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		}
	}
}

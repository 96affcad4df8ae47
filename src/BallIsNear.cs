/*
 * Tracks whether the object named Config.BALL_NAME is inside this object's trigger. Enter and exit
 * events are passed to the IBallIsNearListener found on objectListener. When no listener was
 * found, neither the isNear flag nor any callback changes. On switches the trigger collider on or
 * off.
 */
using UnityEngine;

public class BallIsNear : MonoBehaviour {

	public GameObject objectListener;
	private IBallIsNearListener ballIsNearListener;

	private Collider m_collider;

	bool isNear = false;

	// Use this for initialization
	void OnEnable () {
		if (objectListener != null) {
			// The listener is looked up again on every enable, so a changed objectListener takes
			// effect at the next enable.
			ballIsNearListener = objectListener.GetComponent<IBallIsNearListener>();
		}
		m_collider = gameObject.GetComponent<Collider> ();
	}

	public void OnTriggerEnter(Collider myTrigger) {
		if (myTrigger.gameObject.name == Config.BALL_NAME && ballIsNearListener != null) {
			isNear = true;
			ballIsNearListener.BallIsNear();
		}
	}
	
	public void OnTriggerExit(Collider myTrigger){
		if (myTrigger.gameObject.name == Config.BALL_NAME && ballIsNearListener != null) {
			isNear = false;
			ballIsNearListener.BallIsFar();
		}
	}

	public void On(bool on){
		m_collider.enabled = on;
	}

	public bool IsNear(){
		return isNear;
	}
}

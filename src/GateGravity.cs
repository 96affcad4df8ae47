/*
 * Pulls the ball toward this object's centre while it stays inside the trigger during GAME. On
 * entry it takes away player control and gravity, and on exit it gives both back.
 */
using UnityEngine;

public class GateGravity : BallMonoBehaviour {
	public int attractionForce;

	// Use this for initialization
	void Start () {
		base.Start();
	}

	public void OnTriggerEnter(Collider otherTrigger) {		
		if(gameManager.IsGame() && otherTrigger.gameObject.name == Config.BALL_NAME) {
			gameManager.GetControlBall().control = false;
			otherTrigger.attachedRigidbody.useGravity = false;
		}
	}

	public void OnTriggerStay(Collider otherTrigger) {
		if(gameManager.IsGame() && otherTrigger.gameObject.name == Config.BALL_NAME) {
			// The pull grows with distance: a ball 2 units away with attractionForce 5 gets a
			// force of magnitude 10 each physics step.
			Vector3 direction = (this.transform.position - otherTrigger.transform.position) * attractionForce;
			otherTrigger.GetComponent<Rigidbody>().AddForce(direction);
		}
	}

	public void OnTriggerExit(Collider otherTrigger) {
		if(gameManager.IsGame() && otherTrigger.gameObject.name == Config.BALL_NAME) {
			gameManager.GetControlBall().control = true;
			otherTrigger.attachedRigidbody.useGravity = true;
		}
	}

	/// <summary>
	/// Deactivating the object also disables its triggers.
	/// </summary>
	public void On(bool on) {
		this.gameObject.SetActive(on);
	}
}

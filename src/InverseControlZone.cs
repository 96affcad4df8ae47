/*
 * Control of the ball is inverted while something is in this trigger. No name check is made, so
 * any collider entering or leaving sets or clears the flag.
 */
using UnityEngine;

public class InverseControlZone : BallMonoBehaviour {

	// Use this for initialization
	new void Start () {
		base.Start ();
	}
	public void OnTriggerEnter(Collider myTrigger) {
		gameManager.GetControlBall ().isInverseControl = true;
	}
	
	public void OnTriggerExit(Collider myTrigger){
		gameManager.GetControlBall ().isInverseControl = false;
	}
}

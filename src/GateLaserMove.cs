/*
 * Button-driven gate with one laser. A press hides laser1 and plays a sound, and a release shows
 * it again.
 */
using UnityEngine;

public class GateLaserMove : BallMonoBehaviour,IButtonGameListener {
	public GameObject laser1;
	// Use this for initialization
	new void Start () {
		base.Start ();
	}

	public void OnButtonPressed(){
		laser1.SetActive (false);
		audioManager.PlayBallApparitionSound ();
	}
	public void OnButtonUnpressed(){
		laser1.SetActive (true);
	}
}

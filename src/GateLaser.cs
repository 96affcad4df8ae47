/*
 * Reacts to a button game by switching three laser objects. A press turns all three off and plays
 * a sound. A release turns them back on, with no sound.
 */
using UnityEngine;

public class GateLaser : BallMonoBehaviour,IButtonGameListener {
	public GameObject laser1;
	public GameObject laser2;
	public GameObject laser3;
	// Use this for initialization
	new void Start () {
		base.Start ();
	}
	
	public void OnButtonPressed(){
		laser1.SetActive (false);
		laser2.SetActive (false);
		laser3.SetActive (false);
		audioManager.PlayBallApparitionSound ();
	}
	public void OnButtonUnpressed(){
		laser1.SetActive (true);
		laser2.SetActive (true);
		laser3.SetActive (true);
	}
}

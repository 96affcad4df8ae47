/*
 * Shows the linked panel's score while the ball is inside this trigger, and its level view when
 * the ball leaves.
 */
using UnityEngine;

public class ProximityLevelPanel : MonoBehaviour {
	
	public LevelPanel levelPanel;
	
	void OnTriggerEnter(Collider other ) {
		if (other.gameObject.name == Config.BALL_NAME) {
			levelPanel.ShowScore ();
		}
	}
	
	void OnTriggerExit(Collider other ) {
		if (other.gameObject.name == Config.BALL_NAME) {
			levelPanel.ShowLevel ();
		}
	}
}

/*
 * During play, the object spins about its up axis and, if targetLevelCam is set, orbits around
 * that target's position.
 */
using UnityEngine;

public class OrbitPlanet : BallMonoBehaviour {

	public GameObject targetLevelCam;
	public float rotationSpeed = 5;
	public float speed = 10;

	// Use this for initialization
	new void Start () {
		base.Start();
	}

	void FixedUpdate () {
		if(gameManager.IsGame ()){
			// speed is applied in degrees per fixed step without time scaling. rotationSpeed is
			// scaled by deltaTime.
			transform.Rotate(Vector3.up * speed);
			if(targetLevelCam != null){
				transform.RotateAround(targetLevelCam.transform.position, Vector3.up, rotationSpeed * Time.deltaTime);
			}
		}
	}
}

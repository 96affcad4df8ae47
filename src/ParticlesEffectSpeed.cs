/*
 * During play, the particle look follows the ball's rigidbody speed. Below 5, the length scale is
 * fixed at 3. Otherwise the start speed is the ball's speed times diffSpeed and the length scale
 * equals the ball's speed, so 8 gives 120 and 8.
 */
using UnityEngine;

public class ParticlesEffectSpeed : BallMonoBehaviour {
	public float magnitudeBall;
	public float diffSpeed = 15f;

	// Use this for initialization
	new void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	void Update () {
		if (gameManager.IsGame()) {
			magnitudeBall = gameManager.GetBall().transform.GetComponent<Rigidbody>().velocity.magnitude;
			
			if (magnitudeBall < 5) {
				magnitudeBall = 60;
				
				GetComponent<ParticleSystemRenderer>().lengthScale = 3;
				
			} else {
				GetComponent<ParticleSystem>().startSpeed = magnitudeBall*diffSpeed;
				GetComponent<ParticleSystemRenderer>().lengthScale = magnitudeBall;
			}
		}
	}
}

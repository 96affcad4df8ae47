/*
 * Pickup that makes the robot invincible when the ball touches it during play, as long as the ball
 * is not already invincible. It then disables its own collider until the ball is destroyed. Its
 * particle effect runs only while the pickup is available and ballIsNear reports the ball nearby.
 */
using UnityEngine;
using ParticlePlayground;

public class InvinciblePower : BallMonoBehaviour,IBallIsNearListener,IOnDestroyBall {

	public BallIsNear ballIsNear;
	/// <summary>
	/// True while the pickup can still be collected. It becomes false on pickup and true again on
	/// ball destruction.
	/// </summary>
	private bool on=true;

	// Use this for initialization
	new void Start () {
		base.Start ();
		gameManager.SetOnDestroyBallListener (this);
		UpdatePlaygroundParticle ();
	}

	public void OnTriggerEnter(Collider myTrigger) {
		if (!gameManager.GetControlBall ().invincible && gameManager.IsGame () && myTrigger.gameObject.name == Config.BALL_NAME) {
			on=false;
			gameManager.GetRobot ().SetInvincible (true);
			GetComponent<SphereCollider>().enabled = false;
			UpdatePlaygroundParticle ();

		}
	}

	/// <summary>
	/// Called on pickup, on near and far changes, and on ball destruction, so the particles follow
	/// both on and the proximity flag.
	/// </summary>
	private void UpdatePlaygroundParticle(){

		if (on && ballIsNear.IsNear ()) {
			GetComponent<PlaygroundParticlesC>().enabled = true;
		} else {
			GetComponent<PlaygroundParticlesC>().enabled = false;
		}
	}

	public void BallIsNear(){
		UpdatePlaygroundParticle ();
	}
	
	public void BallIsFar(){
		UpdatePlaygroundParticle ();
	}

	public void OnDestroyBall(){
		on = true;
		GetComponent<SphereCollider>().enabled = true;
		UpdatePlaygroundParticle ();
	}
}

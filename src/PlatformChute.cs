/*
 * Platform that falls once the ball lands on it. When the ball enters its trigger, the platform
 * turns red, shakes for timeShake, then drops at speed. When it reaches the object named
 * "GameOverCollider", it hides itself and turns off its colliders. Two seconds after the next ball
 * destruction, it returns to its start position and initial color.
 */
using UnityEngine;
using ParticlePlayground;

public class PlatformChute : BallMonoBehaviour,IOnDestroyBall {
	public Transform platform;
	public bool isDown = false;
	
	public bool isRedInitialColor = false;
	
	private bool isInChuteZone = false;
	
	public Material materialPlatformRed;
	public Material materialPlatformBlue;
	
	private Vector3 originalPos;
	private Vector3 platformPosition;
	
	public float timeShake = 2.0f;
	public float shakeAmount = 0.1f;
	public float decreaseFactor = 1.0f;
	
	public float speed=2;

	void OnEnable(){
		// The start local position is captured on enable. It is the center of the shake and the
		// point the platform is reset to.
		originalPos = transform.localPosition;
	}

	// Use this for initialization
	new void Start () {
		base.Start();
		gameManager.SetOnDestroyBallListener (this);
		InitPlatformMaterial ();
	}
	public void OnTriggerEnter(Collider myTrigger) {
		if(myTrigger.gameObject.name == Config.BALL_NAME) {
			isInChuteZone = true;
			foreach (Renderer rend in platform.GetComponentsInChildren<Renderer>()) {
				rend.material = materialPlatformRed;
			}
		}
		else if(myTrigger.gameObject.name == "GameOverCollider") {
			Renderer[] r = GetComponentsInChildren<Renderer> ();
			for (int i=0; i < r.Length;i++) {
				r[i].GetComponent<Renderer>().enabled=false;
			}

			MeshCollider[] c = GetComponentsInChildren<MeshCollider> ();
			for (int i=0; i < c.Length;i++) {
				c[i].GetComponent<MeshCollider>().enabled=false;
			}

			foreach (Renderer rend in platform.GetComponentsInChildren<Renderer>()) {
				rend.enabled = false;
			}
			GetComponent<BoxCollider>().enabled=false;
			// isDown tells OnDestroyBall that this platform must be reset.
			isDown = true;
		}
	}

	public void OriginalPositionReset(){

		Renderer[] r = GetComponentsInChildren<Renderer> ();
		for (int i=0; i < r.Length;i++) {
			r[i].GetComponent<Renderer>().enabled=true;
		}

		MeshCollider[] c = GetComponentsInChildren<MeshCollider> ();
		for (int i=0; i < c.Length;i++) {
			c[i].GetComponent<MeshCollider>().enabled=true;
		}

		isInChuteZone = false;
		foreach (Renderer rend in platform.GetComponentsInChildren<Renderer>()) {
			rend.enabled = true;
		}
		
		GetComponent<BoxCollider>().enabled=true;
		transform.localPosition = originalPos;
		
		InitPlatformMaterial ();
		// The shake duration is restored to 2 seconds.
		timeShake = 2.0f;
	}
	
	
	void InitPlatformMaterial(){
		foreach (Renderer rend in platform.GetComponentsInChildren<Renderer>()) {
			if(isRedInitialColor){
				rend.material = materialPlatformRed;
			}else{
				rend.material = materialPlatformBlue;
			}
		}
	}
	
	void Update(){
		if (isInChuteZone) {
			// timeShake counts down by deltaTime times decreaseFactor, so 2 with a factor of 1
			// shakes for 2 seconds. After that it is clamped to 0 and the platform moves down in
			// world space every frame until it is reset.
			if(timeShake <= 0){
				timeShake = 0;			
				transform.Translate(Vector3.down *  Time.deltaTime * speed, Space.World); 
			}else if (timeShake > 0) {
				// Each frame places the platform at a new random offset within shakeAmount of
				// originalPos.
				transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
				timeShake -= Time.deltaTime * decreaseFactor;
			}
		}
	}

	public void OnDestroyBall(){
		// Only a platform that has fallen is reset. Invoke calls OriginalPositionReset by name, so
		// renaming that method would stop the reset.
		if (isDown) {
			Invoke("OriginalPositionReset",2);
			isDown = false;
		}
	}

}

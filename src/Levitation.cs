/*
 * During play, the object bobs up and down along its local up axis. The motion follows a cosine of
 * a phase that is stepped each fixed update, and it starts only after a delay set per object.
 */
using UnityEngine;

public class Levitation : BallMonoBehaviour{

	float x = 0;
	float y=0;
	public float speed = 0.01f;
	public float intensity = 1;
	public int startTimeOffsetSeconds;
	private long startTimeOffsetTicks;
	private long startTime;
	private float xLimite = 6.3F; //limit of X
	// Use this for initialization

	new void Start () {
		base.Start ();
		// Seconds are converted to DateTime ticks at 10,000,000 per second. For example, 2 seconds
		// gives 20,000,000.
		startTimeOffsetTicks = startTimeOffsetSeconds * 10000000;
		startTime = System.DateTime.Now.Ticks;
	}
	
	void FixedUpdate () {
		if(gameManager.IsGame ()){
			if ( startTime+startTimeOffsetTicks <= System.DateTime.Now.Ticks) {
				y= Mathf.Cos(x);
				y*=intensity;
				// Once x reaches 6.3 it restarts at 0, just past one cosine period, so the
				// movement repeats.
				if(x >= xLimite ){
					x=0f;
				}else{
					x+=speed;
				}
				transform.Translate(Vector3.up*y* Time.deltaTime);
			}
		}
	}
	
}

/*
 * Level-select panel that shows a level's number and its won stars. A level with stars gets the
 * green material, and one without gets blue. A tap on touchCollider, or the ball's proximity,
 * switches an Animator between the level view and the score view through its "on" and "off"
 * booleans.
 */
using UnityEngine;
using TMPro;

public class LevelPanel : BallMonoBehaviour {
	
	public int levelNumber;
	private Level level;
	public Transform panelMesh;
	public TextMeshPro textLevelNumber;
	public GameObject star1,star2,star3;
	public Sprite starOn,starOff;
	public Collider touchCollider;
	public Collider proximityCollider;
	
	private Animator animator;

	// Use this for initialization
	new void Start () {
		base.Start();
		animator = GetComponent<Animator>();
		// levelNumber must exist in WorldManager's current world, because level is used below
		// without a null check.
		level = WorldManager.GetInstance ().currentWorld.levels.GetLevel (levelNumber);
		
		textLevelNumber.text = level.number+"";
		
		// All three stars are first set to off, then lit cumulatively. For example, 2 stars light
		// star1 and star2, and star3 lights only at exactly 3.
		star1.GetComponent<SpriteRenderer> ().sprite = starOff;
		star2.GetComponent<SpriteRenderer> ().sprite = starOff;
		star3.GetComponent<SpriteRenderer> ().sprite = starOff;
		if (level.GetStarsWin () > 0) {

			if(level.GetStarsWin () >= 1){
				star1.GetComponent<SpriteRenderer> ().sprite = starOn;
			}
			
			if(level.GetStarsWin () >= 2){
				star2.GetComponent<SpriteRenderer> ().sprite = starOn;
			}
			
			if(level.GetStarsWin () == 3){
				star3.GetComponent<SpriteRenderer> ().sprite = starOn;
			}
			
			if(level.isFinish()){
				RendererUtils.changeMaterial(panelMesh,MaterialUtils.GetInstance().defaultGreenMaterial);
			}else{
				RendererUtils.changeMaterial(panelMesh,MaterialUtils.GetInstance().defaultBlueMaterial);
			}
		} else {
			RendererUtils.changeMaterial(panelMesh,MaterialUtils.GetInstance().defaultBlueMaterial);
		}



	}
	
	void Update () {
		if (Input.touchCount > 0) {

			// Only the Began phase of the first touch counts. A ray from the main camera has to
			// hit touchCollider. Each such tap toggles the view: ShowScore when "off" is false,
			// and ShowLevel when it is true.
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
			
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit;
			
				if (Physics.Raycast (ray, out hit) && animator && hit.collider.Equals (touchCollider)) {
					if (!animator.GetBool ("off")) {
						ShowScore ();
					} else {
						ShowLevel ();
					}
				}

			}

		}
	}

	public void ShowScore(){

		// The booleans are changed only when the current state differs, so repeated calls from
		// taps and from the proximity trigger do nothing extra.
		if(animator != null && !animator.GetBool ("off")){
			animator.SetBool ("off",true);
			animator.SetBool ("on",false);
		}
	}


	public void ShowLevel(){
		
		if(animator != null && animator.GetBool ("off")){
			animator.SetBool ("off",false);
			animator.SetBool ("on",true);
		}
	}

}

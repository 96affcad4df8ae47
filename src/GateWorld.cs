/*
 * When the ball enters, a win is reported. After one second, it either opens the level-finish
 * popup, if the parent Gate has gateWin set, or shows a loading popup and then loads the gate's
 * world or level scene, sometimes after an interstitial ad.
 */
using UnityEngine;

public class GateWorld : BallMonoBehaviour {
	Gate gate;
	public bool showAds = false;
	// Use this for initialization
	new void Start () {
		base.Start ();
		gate = gameObject.GetComponentInParent<Gate> ();
	}
	
	public void OnTriggerEnter(Collider myTrigger) {
		if (myTrigger.gameObject.name == Config.BALL_NAME) {
			gameManager.GameWin();

			if(gameObject.GetComponentInParent<Gate> ().gateWin){
				gameManager.Invoke ("CreatePopupLevelFinish",1);
			}else{
				Invoke("ShowLoading",1);
			}
		}
	}

	public void ShowLoading(){
		gameManager.CreatePopupLoading ();
		// The scene load waits until the loading popup finishes. If showAds, CanShowAds and
		// adsReady all hold, it also waits until the ad is closed.
		gameManager.GetPopupLoading ().delegateOnFinish = (() => {
			AdsUtils adsUtils = AdsUtils.GetInstance();
			if(showAds & adsUtils.CanShowAds() && adsUtils.adsReady){
				adsUtils.delegateOnCloseAds = (() => {
					LoadWorld();
				});
				adsUtils.ShowInterstitial();
			}
			else{
				LoadWorld();
			}
		});

	}
	
	public void LoadWorld(){
		// The scene load is queued through UnityMainThreadDispatcher, so it runs on the main
		// thread. The gate's world takes precedence over its level.
		UnityMainThreadDispatcher.Instance().Enqueue(new System.Action(() => {
			if (gate.world != null) {
				Application.LoadLevel (gate.world.sceneName);
			} else if (gate.level != null) {
				Application.LoadLevel (gate.level.sceneName);
			}
		}));
	}

	public void On(bool on){
		gameObject.GetComponent<Collider>().enabled = on;
	}

}

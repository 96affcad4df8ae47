/*
 * Base for the game scripts that caches the GameManager and AudioManager singletons in Start; a
 * subclass that declares its own Start must call base.Start.
 */
using UnityEngine;

public class BallMonoBehaviour : MonoBehaviour {
    protected GameManager gameManager;
    protected AudioManager audioManager;

	/**
	 * recupere les scripts singleton
	 */
	public void Start () {
        gameManager = GameManager.GetGameManager();
        audioManager = AudioManager.GetAudioManager();
    }
}

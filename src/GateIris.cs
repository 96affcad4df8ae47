/*
 * Shows a level's required-gate count on a text label and switches the Animator between its "show"
 * and "hide" states as the ball enters or leaves the trigger. The Animator is looked up in Start,
 * so the trigger handlers depend on Start having run first.
 */
using UnityEngine;
using TMPro;

public class GateIris : MonoBehaviour
{
	private Animator m_animator;
	public SpriteRenderer m_imageIris;
	public SpriteRenderer m_imageSensInterdit;
	public SpriteRenderer m_imageCroix;
	public SpriteRenderer m_imageGate;
	
	public TextMeshPro m_imageLevelNumber;

	public Collider m_colliderBlock;

	Level m_level;

	// Use this for initialization
	void Start ()
	{
		m_animator = GetComponent<Animator> ();
	}

	public void init (Level level)
	{


		m_level = level;
		if (m_level != null) {
			// A null level leaves the text as it was.
			m_imageLevelNumber.text = "" + m_level.nbGatesRequired;
		}
	}

	public void Open (bool open)
	{
		// Open(true) hides the whole gate object, and Open(false) brings it back.
		gameObject.SetActive(!open);
	}

	public void OnTriggerEnter (Collider otherTrigger)
	{
		if (otherTrigger.gameObject.name == Config.BALL_NAME) {
			// Both flags are always set as a pair, so exactly one of them is true.
			m_animator.SetBool ("show", true);
			m_animator.SetBool ("hide", false);
		}
	}

	public void OnTriggerStay (Collider otherTrigger)
	{
	}

	public void OnTriggerExit (Collider otherTrigger)
	{
		if (otherTrigger.gameObject.name == Config.BALL_NAME) {
			m_animator.SetBool ("show", false);
			m_animator.SetBool ("hide", true);
		}
	}
}

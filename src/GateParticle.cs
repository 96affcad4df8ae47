/*
 * Shows or hides the child particle objects under this gate. During a pause they are all hidden,
 * and the last requested state comes back when play resumes. m_enableParticles remembers that
 * requested state, so the pause can hide the particles without losing it.
 */
using UnityEngine;

public class GateParticle : BallMonoBehaviour,IOnPause, IOnGame{

	Transform[] m_particles;
	bool m_enableParticles;
	// Use this for initialization
	void Awake () {
		Transform[] childParticles = GetComponentsInChildren<Transform> ();
		// GetComponentsInChildren also returns this object's own Transform first, so index 0 is
		// skipped and the array is one shorter. For example, 4 transforms give 3 particles.
		m_particles = new Transform[childParticles.Length - 1];
		for(int i = 0; i < childParticles.Length; i++){
			if(i != 0)
				m_particles[i-1] = childParticles[i];
		}
		EnabledParticles (false);
	}
	
	new void Start () {
		base.Start ();
		gameManager.SetOnPauseListener (this);
		gameManager.SetOnGameListener (this);
	}

	public void EnabledParticles(bool enable){
		m_enableParticles = enable;
		if (m_particles != null) {
			for (int i = 0; i < m_particles.Length; i++) {
				m_particles[i].gameObject.SetActive(enable);
			}
		}
	}

	/// <summary>
	/// m_enableParticles is left untouched so that OnGame can restore the state that was active
	/// before the pause.
	/// </summary>
	public void OnPause(){
		if (m_particles != null) {
			for (int i = 0; i < m_particles.Length; i++) {
				m_particles[i].gameObject.SetActive(false);
			}
		}
	}

	public void OnGame(){
		EnabledParticles (m_enableParticles);
	}
}

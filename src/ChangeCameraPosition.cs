/*
 * Eases the game camera each physics step toward an anchor transform while turning it to face a
 * target. On the map the anchor is positionCam2 and the target is targetLevelCam. In play,
 * loading, pre-game and ball creation or destruction, the target is the ball and the anchor
 * depends on the zoom level. Game-state callbacks registered with gameManager pause or play the
 * child particle systems and set the near clip plane, which tracks the zoom and drops to 0.1
 * during presentation animations.
 */
using UnityEngine;

public class ChangeCameraPosition : BallMonoBehaviour, IOnGame, IOnPause, IOnLoading, IOnGameWin, IOnEventAnimation
{
    public enum ZoomPosition
    {
        Medium,
        Far,
        Neer
    }

    public Transform positionCam1;
    public Transform positionCam2;
    public Transform positionCam3;
    public Transform positionCam4;

    public Transform targetLevelCam;

    public float speedCamPos1;
    public float speedCamPos2;
    public float speedCamRotation;

    public ZoomPosition isZoomIn = ZoomPosition.Medium;

    Vector3 lookAt;

    ParticleSystem[] m_particles;

    void Start()
    {
        base.Start();
        // The callbacks only arrive after these registrations, so Start must run before any state
        // change can reach this object.
        gameManager.SetOnPauseListener (this);
        gameManager.SetOnGameListener (this);
        gameManager.SetOnLoadingListener (this);
        gameManager.SetOnGameWinListener (this);
        gameManager.SetOnEventAnimationListener(this);
        // The particle systems are collected once here, so systems added under this object later
        // are never paused or played.
        m_particles = GetComponentsInChildren<ParticleSystem>();
        UpdateNearClipPlane(false);
    }

    void FixedUpdate()
    {
        if (gameManager.IsMap ()) {
            lookAt = targetLevelCam.transform.position - this.transform.position;

            // A fixed fraction applied every physics step gives exponential easing. With
            // speedCamRotation 0.1, each step closes 10% of the remaining angle, so the camera
            // approaches the target quickly and then slows.
            this.transform.rotation = Quaternion.Slerp (this.transform.rotation, Quaternion.LookRotation (lookAt), speedCamRotation);

            this.transform.position = Vector3.Lerp (this.transform.position, positionCam2.position, speedCamPos2);
        } else if (	gameManager.IsGame () 
            || 	gameManager.IsPreGame () 
            || 	gameManager.IsLoading ()
            ||  gameManager.IsCreatingBall ()
	         	||  gameManager.IsDestroyingBall ()) {
            lookAt = gameManager.GetBall ().transform.position - this.transform.position;

            // In play states, speedCamPos1 drives both the rotation and the position lerp;
            // speedCamRotation only applies on the map.
            this.transform.rotation = Quaternion.Slerp (this.transform.rotation, Quaternion.LookRotation (lookAt), speedCamPos1);

            if( isZoomIn == ZoomPosition.Medium) {
                this.transform.position = Vector3.Lerp (this.transform.position, positionCam1.position, speedCamPos1);    
            }else if(isZoomIn == ZoomPosition.Neer) {
                this.transform.position = Vector3.Lerp (this.transform.position, positionCam3.position, speedCamPos1);
            }else { //Far
                this.transform.position = Vector3.Lerp (this.transform.position, positionCam4.position, speedCamPos1);
            }
        }

    }

    /// <summary>
    /// The enum order is Medium(0), Far(1), Neer(2). The increment steps Medium to Far to Neer, and
    /// Neer wraps back to Medium.
    /// </summary>
    public void NextZoom() {
        if (isZoomIn ==  ZoomPosition.Neer) {
            isZoomIn = ZoomPosition.Medium;
        } else {
            isZoomIn++;
        }
        UpdateNearClipPlane (false);
    }

    /// <summary>
    /// With presenting true the clip plane is always 0.1. Otherwise it is 2, 4 or 6 for Neer,
    /// Medium or Far, so the nearer anchors clip less of the scene.
    /// </summary>
    private void UpdateNearClipPlane(bool presenting) {
        float newNearClip = 0.1f;
        if (!presenting) {
            if (isZoomIn == ZoomPosition.Neer) {
                newNearClip = 2.0f;
            } else if (isZoomIn == ZoomPosition.Medium) {
                newNearClip = 4.0f;
            } else {
                newNearClip = 6.0f;
            }
        }
        gameManager.GetCameraGame ().GetComponent<Camera> ().nearClipPlane = newNearClip;
    }

    private void EnabledParticles (bool enable) {
        for (int i = 0; i < m_particles.Length; i++) {
            if (enable) {
                m_particles [i].Play (true);
            } else {
                m_particles [i].Pause (true);
            }
        }
    }

    /// <summary>
    /// This mirrors the anchor choice in FixedUpdate for play states; the map anchor positionCam2
    /// is never returned.
    /// </summary>
    public Transform GetCurrentTransformPositionCam() {
        Transform currentTransform = positionCam1;
        if(isZoomIn == ZoomPosition.Medium) {
            currentTransform = positionCam1;
        }else if(isZoomIn == ZoomPosition.Neer) {
            currentTransform = positionCam3;
        }else { //far
            currentTransform = positionCam4;
        }
        return currentTransform;
    }

    #region IOnPause
    public void OnPause ()
    {
        EnabledParticles (false);
    }
    #endregion

    #region IOnGame
    public void OnGame ()
    {
        EnabledParticles (true);
        UpdateNearClipPlane(false);
    }
    #endregion

    #region IOnLoading
    public void OnLoading ()
    {
        EnabledParticles (false);
    }
    #endregion
    #region IOnGameWin
    public void OnGameWin ()
    {
        EnabledParticles (false);
    }
    #endregion

    #region IOnEventAnimation
    public void OnEventAnimation ()
    {
        // A presentation animation gets the 0.1 clip plane until OnGame restores the zoom-based
        // value.
        UpdateNearClipPlane(true);
    }
    #endregion
}

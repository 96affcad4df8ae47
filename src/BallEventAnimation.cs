/*
 * Moves the game camera through a list of CameraMove waypoints with DOTween. InitEventAnimation
 * stores the list and resets the flags; StartEventAnimation notifies the game manager and calls
 * Move, which tweens the camera position for the waypoint's duration and schedules NextPosition to
 * advance or call Finish. While running, LateUpdate turns the camera toward the current waypoint's
 * target each frame. Cancel skips to the last waypoint, and Finish sets the finish flag and calls
 * delegateOnFinish.
 */
using UnityEngine;
using DG.Tweening;

public class BallEventAnimation : BallMonoBehaviour
{
    public delegate void OnCameraMoving (CameraMove cameraMove);
    public delegate void OnFinish ();
    
    public static BallEventAnimation singleton;
    public OnFinish delegateOnFinish;
    public OnCameraMoving delegateOnCameraMoving;
    private CameraMove[] listMoveCamera;
    private int currentIndexListLookAt;
    /// <summary>
    /// Fraction of the remaining rotation applied each frame by Slerp; raised to 0.2 on the last
    /// waypoint or a cancel, and InitEventAnimation leaves it unchanged.
    /// </summary>
    private float speedRotation = 0.1f; 

    private Vector3 lookAt;

    private bool start;
    private bool finish;

    void Awake() 
    {
        // DOTween setup with recycling off, safe mode on and only errors logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
    }

    // Use this for initialization
    public new void Start () 
    {        
        base.Start();
    }

    public void InitEventAnimation(CameraMove[] p_listMoveCamera)
    {
        start = false;
        finish = false;
        currentIndexListLookAt = 0;
        listMoveCamera = p_listMoveCamera;
    }

    public void StartEventAnimation()
    {
        if(listMoveCamera != null && listMoveCamera.Length > 0)
        {
            gameManager.EventAnimation();
            start = true;
            Move();
        }
        else
        {
            // With no waypoints the start flag stays false, so IsRunning reports false while
            // Finish still fires after 3 seconds.
            Invoke("Finish", 3.0f);
        }
    }

    public void Cancel() 
    {
        // Only acts before the last waypoint. With 5 waypoints at index 1, the pending
        // NextPosition is cancelled, the current tween is killed, the index jumps to 4 and the
        // camera moves there over 2 seconds before Finish.
        if(listMoveCamera != null && listMoveCamera.Length > 0 && !IsLast()) {
            CancelInvoke("NextPosition");
            gameManager.GetCameraGame().transform.DOKill();  
            currentIndexListLookAt = listMoveCamera.Length - 1;
            CameraMove cameraMove = this.listMoveCamera[this.currentIndexListLookAt];
            Vector3 position = cameraMove.GetPositionCamera();
            speedRotation = 0.2f;
            gameManager.GetCameraGame().transform.DOMove(position, 2, false);
            if(delegateOnCameraMoving != null)
            {
                delegateOnCameraMoving(cameraMove);
            }
            Invoke("Finish", 2f);
        }
    }

    /// <summary>
    /// DOTween ease callback returning elapsed time over duration, giving constant speed.
    /// </summary>
    private float LinearEase(float time, float duration, float overshootOrAmplitude, float period)
    {
        return time/duration;
    }

    void LateUpdate()
    {
        // Start is checked first, so the list is not read before StartEventAnimation; the index
        // check covers the frame after NextPosition steps past the end.
        if(start && !finish && currentIndexListLookAt < listMoveCamera.Length)
        {
            CameraMove cameraMove = this.listMoveCamera[this.currentIndexListLookAt];
            if( cameraMove.positionLookAt != null)
            {
                lookAt = cameraMove.positionLookAt.position - gameManager.GetCameraGame().transform.position;

                gameManager.GetCameraGame().transform.rotation = Quaternion.Slerp(gameManager.GetCameraGame().transform.rotation, Quaternion.LookRotation(lookAt), speedRotation);      
            }
            else
            {
                // Without a look-at target the rotation is copied directly, with no smoothing.
                gameManager.GetCameraGame().transform.rotation = cameraMove.positionCamera.localRotation;
            }
        }
    }

    private bool IsLast()
    {
        if(currentIndexListLookAt == (listMoveCamera.Length-1))
        {
            return true;
        }
        return false;
    }

    private void NextPosition()
    {
        currentIndexListLookAt++;
        if(currentIndexListLookAt < listMoveCamera.Length)
        {
            Move();
        }
        else
        {
            Finish();
        }
    }

    public void Move()
    {
        CameraMove cameraMove = this.listMoveCamera[this.currentIndexListLookAt];
        Vector3 position = cameraMove.GetPositionCamera();
        if (IsLast()) {
            speedRotation = 0.2f;
        }
        if(cameraMove.interpolator == CameraMove.Interpolator.Decelerate)
        {
            // Decelerate uses DOTween's default ease; every other interpolator gets LinearEase.
            gameManager.GetCameraGame().transform.DOMove(position, cameraMove.duration, false);
        } 
        else 
        {
            gameManager.GetCameraGame().transform.DOMove(position, cameraMove.duration, false).SetEase(LinearEase);
        }

        if(delegateOnCameraMoving != null)
        {
            delegateOnCameraMoving(cameraMove);
        }

        // Scheduled for the tween's duration so the next waypoint begins as this move ends.
        Invoke("NextPosition", cameraMove.duration);
    }

    private void Finish()
    {
        finish = true;
        if(delegateOnFinish != null)
        {
            delegateOnFinish();
        } 
    }

    public bool IsRunning()
    {
        if(start && !finish)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same lookup-and-cache pattern as GetAudioManager, using the GameObject named
    /// "EventAnimation".
    /// </summary>
    public static BallEventAnimation SharedInstance()
    {
        if (singleton == null) 
        {
            GameObject go = GameObject.Find("EventAnimation");
            if(go != null) 
            {
                singleton = go.GetComponent<BallEventAnimation>();
            }
            else
            {
                Debug.Log("EventAnimation not found, please create EventAnimationObject ! With Script EventAnimationScript");
            }
        }
        return singleton;
    }
}

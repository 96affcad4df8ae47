/*
 * Floor button that sinks while the ball rests on it and reports to an IButtonGameListener once it
 * passes a depth of moveDistance below its starting height. FixedUpdate moves the button and
 * detects pressing and release. The first press can first play a camera fly-over through
 * BallEventAnimation, and the listener is notified when a camera move flagged launchEvent is
 * reached. Without a listener the button still moves but never fires.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonGame : BallMonoBehaviour
{
    bool ballIsThere;
    bool buttonOn;

    public bool isDownOnBall;

    // Distance to move the block when button is pressed
    public float moveDistance;

    // Speed of block goes Up and Down
    public float speed;

    // Use for calculate if the button must be destroyed
    private float originaPosY;
    private float diffMoveY;

    public GameObject objectListener;
    private IButtonGameListener buttonGameListener;

    public CameraMove[] listCameraMove;

    private bool animationAlreadViewed;

    private void Awake()
    {
        // Sets up DOTween without recycling tweens by default, with safe mode on and only errors
        // logged.
        DG.Tweening.DOTween.Init(false, true, DG.Tweening.LogBehaviour.ErrorsOnly);
    }

    public void Start()
    {
        base.Start();
    }

    private void OnEnable()
    {
        // The resting height is taken again each time the object is enabled, and it is the
        // reference for both the depth at which a press counts and the height at which the button
        // is released.
        this.originaPosY = transform.position.y;

        if(this.objectListener != null)
        {
            this.buttonGameListener = this.objectListener.GetComponent<IButtonGameListener>();
        }
    }

    public void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            // While the button counts as pressed, a ball that enters again does not set
            // ballIsThere, so the button is not pushed further down.
            if(!buttonOn)
            {
                ballIsThere = true;
                audioManager.PlayButtonGameSound();
            }
        }
    }

    public void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            ballIsThere = false;
        }
    }
    
    private void FixedUpdate()
    {
        if(gameManager.IsGame())
        {
            // For example, originaPosY 1 and moveDistance 0.5 give a floor of 0.5; with speed 1
            // and a 0.02 physics step, the button moves 0.02 per step, about 25 steps to sink.
            diffMoveY = originaPosY - moveDistance;
            // Si la boule est devant le bouton 
            // on doit descendre le bouton
            if (ballIsThere)
            {
                if (transform.position.y > diffMoveY)
                {
                    transform.Translate(Vector3.down * speed * Time.deltaTime);
                }
            }

            // if false & button is out then we have to launch function anymore
            if (!ballIsThere)
            {
                // If isDownOnBall is false, the button never rises back, so it never reaches
                // originaPosY and ButtonOff is never called.
                if (transform.position.y < originaPosY && isDownOnBall)
                {
                    transform.Translate(Vector3.up * speed * Time.deltaTime);
                }
            }

                if (this.buttonGameListener != null)
                {
                    if(!buttonOn)
                    {
                        // A press counts only once a step has carried the button strictly below
                        // the floor height.
                        if (transform.position.y < diffMoveY)
                        {
                            // The fly-over plays only on the first press; after delegateOnFinish
                            // sets animationAlreadViewed, any later press calls ButtonOn directly.
                            if (listCameraMove != null && listCameraMove.Length > 0 && !animationAlreadViewed)
                            {
                                ButtonOnAfterAnimationCamera();
                            }
                            else
                            {
                                ButtonOn();
                            }
                        }
                    }
                    

                    if (buttonOn)
                    {
                        // Release happens only once the button has risen back to its resting
                        // height.
                        if (transform.position.y >= originaPosY)
                        {
                            ButtonOff();
                        }
                    }                    
                }
        }
    }
    
    private void ButtonOn()
    {
        this.buttonGameListener.OnButtonPressed();
        buttonOn = true;
        
    }

    private void ButtonOff()
    {
        audioManager.PlayButtonGameSound();
        this.buttonGameListener.OnButtonUnpressed();
        buttonOn = false;
    }

    private void ButtonOnAfterAnimationCamera()
    {
        BallEventAnimation ballEventAnimation = BallEventAnimation.SharedInstance();
        // Add current position after
        CameraMove[] cameraMoves = new CameraMove[listCameraMove.Length + 1];
        // Copy of all cameraMove
        for(int i = 0; i < listCameraMove.Length; i++)
        {
            cameraMoves[i] = listCameraMove[i];
        }
        // Current position
        CameraMove currentCameraMove = CameraMove.GetCurrentCameraPosition();
        // The return to the saved camera position reuses the duration of the first move.
        currentCameraMove.duration = cameraMoves[0].duration;
        // The current camera position is added last, so the fly-over ends where the camera
        // started.
        cameraMoves[listCameraMove.Length] = currentCameraMove;

        ballEventAnimation.InitEventAnimation(cameraMoves);

        ballEventAnimation.delegateOnFinish = () => {
            animationAlreadViewed = true;
            gameManager.Game();
        };

        ballEventAnimation.delegateOnCameraMoving = (CameraMove cameraMove) => {
            // The listener is notified only when a move flagged launchEvent is reached; if none is
            // flagged, the press is reported in a later FixedUpdate after the animation ends,
            // provided the button is still below the floor.
            if(cameraMove.launchEvent) ButtonOn();            
        };

        ballEventAnimation.StartEventAnimation();
    }
}

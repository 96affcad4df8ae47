/*
 * Turns the camera pivot every physics step while the game is playing or a ball is being created
 * or destroyed. Any touch on the right half of the screen, in any phase, suppresses the automatic
 * camera for that step, and the first began or moved one also drags the pivot. Otherwise the pivot
 * yaws from phone tilt or from the left joystick, as the stored gameplay preference selects.
 */
using UnityEngine;

public class CameraRelativeControl : BallMonoBehaviour
{
    public Transform cameraPivot;
    public GameObject joystickLeft;

    public bool autoCam = true;

    public float sensibilityAutoCamSensor = 5;
    public float sensibilityAutoCamTouch = 3;

    protected void Start()
    {
        base.Start();
    }

	void OnEndGame(){

        // Disabling the component stops FixedUpdate, so the camera stays where it is once the game
        // ends.
        base.enabled = false;
	
	}

    void FixedUpdate()
    {
        autoCam = true;

        for (var i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.position.x > Screen.width / 2)
            {
                if (touch.position.y > 0)
                {
                    if (touch.position.x < Screen.width)
                    {
                        if (touch.position.y < Screen.height)
                        {
                            autoCam = false;
                            break;
                        }
                    }
                }

            }

        }

        if (gameManager.IsGame() || gameManager.IsCreatingBall() || gameManager.IsDestroyingBall())
        {


            if (Input.touchCount > 0)
            {

                for (var i = 0; i < Input.touchCount; ++i)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began)
                    {
						if(touch.position.x > Screen.width/2){
							if(touch.position.y > 0){
								if(touch.position.x < Screen.width){
									if(touch.position.y < Screen.height){
										Vector2 deltaPositionTouch = touch.deltaPosition;
										Vector3 rot = new Vector3();
										float velocity = BallPlayerPrefs.GetInstance ().GetSensibilityCamera ();
										
										
										// Example with deltaPosition (10, 4), sensitivity 2 and
										// FACTOR_DPI f: rot.x is 20f degrees of yaw and rot.y is
										// 4f of pitch, because vertical drag uses half the
										// sensitivity; both are then scaled by the step time.
										rot.x = deltaPositionTouch.x * velocity * Config.FACTOR_DPI;
										rot.y = deltaPositionTouch.y * (velocity / 2) * Config.FACTOR_DPI;
										rot *= Time.deltaTime;
										
										
										
										// Yaw turns about world up so the horizon stays level,
										// while pitch below turns about the pivot's own x axis.
										cameraPivot.Rotate(0,rot.x,0,Space.World);
										
										if (BallPlayerPrefs.GetInstance ().GetInversionCamera ()) {
											cameraPivot.Rotate(rot.y,0,0);
										}else{
											
											cameraPivot.Rotate(-rot.y,0,0);
										}
										break; 
									}
								}
							}
						}                
                        
                    }
                }




            }
        }

        if (autoCam)
        {

            if (gameManager.IsGame() || gameManager.IsCreatingBall() || gameManager.IsDestroyingBall())
            {

                Vector3 rot = new Vector3();


                int gameplay = BallPlayerPrefs.GetInstance().GetGameplay();
                if (gameplay == Config.GAMEPLAY_SENSOR)
                {
                    // Tilt counts from the reading stored at start, so an offset of 0.2 at
                    // sensitivity 5 yaws 1 degree per step.
                    float xInputAccel = Input.acceleration.x - gameManager.startAccelerationInputX;
                    rot.x = xInputAccel * sensibilityAutoCamSensor;
                    cameraPivot.Rotate(0, rot.x, 0, Space.World);
                }
                else
                {
                    rot.x = joystickLeft.GetComponent<Joystick>().position.x * sensibilityAutoCamTouch * Config.FACTOR_DPI;
                    cameraPivot.Rotate(0, rot.x, 0, Space.World);
                }

            }
        }

    }
}

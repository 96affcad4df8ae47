/*
 * Tilts a platform with player input while the ball is on it: trigger enter and exit toggle
 * ballHere and the ball's own control, and each physics step either rotates the platform from move
 * input and camera yaw or schedules an ease back to its start rotation.
 */
using UnityEngine;

public class PlatformControl : BallMonoBehaviour
{
    //SCRIPT POUR CONTROLER LES OBJETS QUI ONT BESOIN DE LA BALLE POUR FONCTIONNER
    public bool ballHere;

    private Quaternion originalRotation;
    private Vector3 eulerAngles;
    private Transform rotationCam;
    public float sensibility = 15f;
    public float rotationResetSpeed = 10f;

    // Use this for initialization
    void Start()
    {
        base.Start();
        originalRotation = transform.rotation;

        rotationCam = gameManager.GetControlBall().direction;
    }
	
    // Update is called once per frame
    void FixedUpdate()
    {
        eulerAngles = rotationCam.rotation.eulerAngles;
        // Pitch comes from move.z and roll from -move.x, both times sensibility, with yaw from the
        // camera; e.g. move.z 0.5 at sensibility 15 tilts 7.5 degrees.
        Vector3 temp = new Vector3(gameManager.GetControlBall().move.z * sensibility, eulerAngles.y, -gameManager.GetControlBall().move.x * sensibility);
        if (ballHere)
        {
            transform.rotation = Quaternion.Euler(temp);
            //on démarre la control de la rotation de camera relatif
            gameManager.GetCameraRelativeControl().autoCam = false;
        }

        if (!ballHere)
        {
            Invoke("ResetPositionPlatform", 0.5f);
            gameManager.GetCameraRelativeControl().autoCam = true;
        }
    }

    public void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            ballHere = true;
            gameManager.GetControlBall().control = false;
        }
    }

    public void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            ballHere = false;
            gameManager.GetControlBall().control = true;
        }
    }

    public void ResetPositionPlatform()
    {
        // Each call moves only a fraction of the way back, deltaTime times rotationResetSpeed, so
        // repeated calls ease the platform toward originalRotation.
        transform.rotation = Quaternion.Slerp(transform.rotation, originalRotation, Time.deltaTime * rotationResetSpeed);
    }
}

/*
 * Acts as a gravity well: while the ball is inside this trigger, gravity is switched off for it
 * and a force pulls it toward the centre. On entry the camera shakes, and wind particles and a
 * sound start. Exit undoes all of these.
 */
using UnityEngine;

public class BumperGravity : BallMonoBehaviour
{
    public GameObject particlesWind;
    public int puissance;

    private void Start()
    {
        base.Start();
    }

    //l'objet rentre dans le bumper, il doit etre rester un moment et il repart par effet rebond
    public void OnTriggerEnter(Collider otherTrigger)
    {
        if (otherTrigger.gameObject.name == Config.BALL_NAME)
        {
            // An invincible ball keeps its gravity and the camera stays still, but the particles
            // and sound still start.
            if (!gameManager.GetControlBall().invincible)
            {
                gameManager.GetCameraGame().GetComponent<CameraShake>().shake = 100;
                otherTrigger.attachedRigidbody.useGravity = false;
            }

            particlesWind.SetActive(true);

            audioManager.PlayBumperGravitySound();
        }
    }


    //faire vibrer la camera ici pour la gravitation

    //lorsque l'objet est a l'interieur, on applique l'action ici
    public void OnTriggerStay(Collider otherTrigger)
    {
        if (otherTrigger.gameObject.name == Config.BALL_NAME && !gameManager.GetControlBall().invincible)
        {
            // The pull grows with distance from the centre and is added on every physics step; for
            // example, the centre at the origin, the ball at (0,2,0) and puissance 3 give
            // (0,-6,0).
            Vector3 direction = (transform.position - otherTrigger.transform.position) * puissance;
            otherTrigger.GetComponent<Rigidbody>().AddForce(direction);
        }
    }

    public void OnTriggerExit(Collider otherTrigger)
    {
        if (otherTrigger.gameObject.name == Config.BALL_NAME)
        {
            // Gravity and the shake are reset on every exit, even for an invincible ball, so a
            // ball that turned invincible while inside does not leave without gravity.
            otherTrigger.attachedRigidbody.useGravity = true;
            gameManager.GetCameraGame().GetComponent<CameraShake>().shake = 0;

            particlesWind.SetActive(false);

            audioManager.StopBumperGravitySound();
        }
    }
}

/*
 * Kicks the ball away with an impulse when it enters this trigger during play and the ball is not
 * invincible. The burst of particles is switched on at contact and off two seconds after the ball
 * leaves.
 */
using UnityEngine;

public class Bumper : BallMonoBehaviour
{
    public int puissance;
    Vector3 direction;

    public GameObject particlesExplose;    

    private void Start()
    {
        base.Start();
    }

    public void OnTriggerEnter(Collider myTrigger)
    {

        if(gameManager.IsGame() && myTrigger.gameObject.name == Config.BALL_NAME && !gameManager.GetControlBall().invincible)
        {
            audioManager.PlayBumperLaserSound();
            // Negating the bumper-to-ball vector turns it into a push away from the bumper; for
            // example, a bumper at the origin, the ball at (1,0,0) and puissance 5 give (5,0,0).
            direction = transform.position - myTrigger.gameObject.transform.position;
            direction = -direction * puissance;
            gameManager.GetBall().GetComponent<Rigidbody>().AddForce(direction, ForceMode.Impulse);

            EnableParticle();            
        }
    }

    public void OnTriggerExit(Collider otherTrigger)
    {
        if (otherTrigger != null) { 
            if(gameManager.IsGame() && otherTrigger.gameObject.name == Config.BALL_NAME && !gameManager.GetControlBall().invincible)
            {
                // The particles are hidden by name through Invoke after a two-second delay, only
                // under the same conditions as the push.
                Invoke("DisableParticle", 2);
            }
        }
    }

    public void EnableParticle()
    {
        if(particlesExplose != null)
        {
            particlesExplose.SetActive(true);
        }
    }

    public void DisableParticle()
    {
        if (particlesExplose != null)
        {
            particlesExplose.SetActive(false);
        }
    }
}

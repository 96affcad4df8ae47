/*
 * When the ball enters during play, this zone takes the ball's control away and stops the ball.
 * While the ball stays inside, the zone pulls it toward targetGravity.
 */
using UnityEngine;

public class ChangeBallZone : BallMonoBehaviour
{
    public Transform targetGravity;
    Vector3 directionGravity;

    public float speedMove;
    public float attractionForce = 5.0f;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public void OnTriggerEnter(Collider otherTrigger)
    {
        if (gameManager.IsGame() && otherTrigger.gameObject.name == Config.BALL_NAME)
        {
            gameManager.GetControlBall().control = false;
            otherTrigger.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }


    public void OnTriggerStay(Collider otherTrigger)
    {
        if (gameManager.IsGame() && otherTrigger.gameObject.name == Config.BALL_NAME)
        {
            directionGravity = gameManager.GetBall().transform.position - targetGravity.position;
            // The lerp runs each physics step. With speedMove 0.1, a ball 10 units away is 9 units
            // away after one step.
            gameManager.GetBall().transform.position =
                Vector3.Lerp(gameManager.GetBall().transform.position, targetGravity.position, speedMove);
        }
    }


    public void changeBall()
    {
    }
}

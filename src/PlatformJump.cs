using UnityEngine;

public class PlatformJump : BallMonoBehaviour
{
    // SCRIPT POUR LE SAUTE DE LA BALLE SUR LES OBSTACLE EX : CUBELAUCH/SPRING/CATAPULTE
    public float forceJump = 50f;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }
	
    public void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            gameManager.GetControlBall().isInJumpZone = true;
        }
    }

    public void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            gameManager.GetControlBall().isInJumpZone = false;
        }
    }
}

using UnityEngine;

public class ShakeZone : BallMonoBehaviour
{
    //SCRIPT POUR VERIFIER SI LA BALLE SE SITUE DANS UNE "SHAKE "ZONE 
    void Start()
    {
        base.Start();
    }

    public void OnTriggerEnter(Collider otherTrigger)
    {
        if (gameManager.IsGame())
        {
            if (otherTrigger.gameObject.name == Config.BALL_NAME)
            {
                //parametre dans Camera le shake est a 100
                gameManager.GetCameraGame().GetComponent<CameraShake>().shake = 100;
                audioManager.PlayGateSound();
            }
        }
    }

    public void OnTriggerExit(Collider otherTrigger)
    {
        if (gameManager.IsGame())
        {
            if (otherTrigger.gameObject.name == Config.BALL_NAME)
            {
                // parametre dans Camera le shake est a 0 pour stopper le shake
                gameManager.GetCameraGame().GetComponent<CameraShake>().shake = 0;
            }
        }
    }
}

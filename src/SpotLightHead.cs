using UnityEngine;

public class SpotLightHead : BallMonoBehaviour
{
    // SCRIPT POUR LE SPOTLIGHT DE LA TETE DE LA BALLE SI LA TETE SOULEVE
    // PERMET D'AVOIR DE LA LUMIERE A L'INTERIEUR (DANS LA CAPSULE COLLIDER DE LA BALL)
    void Start()
    {
        base.Start();
    }

    void FixedUpdate()
    {
        if (gameManager.isNoLightingScene & gameManager.GetRobot().IsHeadOpen())
        {
            gameObject.GetComponent<Light>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<Light>().enabled = false;
        }
    }
}

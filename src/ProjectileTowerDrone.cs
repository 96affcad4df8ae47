using UnityEngine;

public class ProjectileTowerDrone : BallMonoBehaviour
{
    //SCRIPT POUR DESTROY LE PROJECTILE DES DRONES DE LA SPIDA
    //PARTICLE D'EXPLOSION DU PROJECTILE
    public GameObject goParticlesExplose;

    public void OnCollisionEnter()
    {
        if(goParticlesExplose != null)
        {
            goParticlesExplose.SetActive(true);
        }
        Destroy(this.gameObject, 0.1f);
    }
}

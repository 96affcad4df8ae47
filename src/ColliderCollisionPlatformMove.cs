/*
 * When a trigger tagged ColliderPlatform enters, flips the TranslatePlatform direction on
 * ObjetInMove between 1 and -1; any other side value, such as 0, is left as is.
 */
using UnityEngine;

public class ColliderCollisionPlatformMove : MonoBehaviour
{
    public GameObject ObjetInMove;

    public void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.tag == "ColliderPlatform")
        {
            if(ObjetInMove.GetComponent<TranslatePlatform>().side == 1)
            {
                ObjetInMove.GetComponent<TranslatePlatform>().side = -1;
            }
            else if (ObjetInMove.GetComponent<TranslatePlatform>().side == -1)
            {
                ObjetInMove.GetComponent<TranslatePlatform>().side = 1;
            }
        }
    }
}

/*
 * At Start, picks the starting checkpoint from the direct children, in child order, and switches
 * it on.
 */
using UnityEngine;

public class CheckPointManager : MonoBehaviour
{
    public GameObject currentCheckPoint;

    void Awake()
    {
    }

    void Start()
    {
        FindFirstCheckPointIfExist();
    }

    void FindFirstCheckPointIfExist()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform goCheckpoint = transform.GetChild(i);

            if (goCheckpoint != null && goCheckpoint.gameObject != null)
            {
                CheckPoint checkPoint = goCheckpoint.gameObject.GetComponentInChildren<CheckPoint>();

                // The first child whose CheckPoint is marked initial wins. If none is marked,
                // currentCheckPoint keeps its assigned value.
                if (checkPoint.initialCheckPoint)
                {
                    currentCheckPoint = checkPoint.gameObject;
                    currentCheckPoint.GetComponentInChildren<CheckPoint>().On(false);
                    break;
                }
            }
        }
    }
}

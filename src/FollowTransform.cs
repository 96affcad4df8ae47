/*
 * Keeps this object at the target's position plus a fixed offset.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;

    public Vector3 offset = new Vector3(0, 0, 0);

    // Update is called once per frame
    void LateUpdate()
    {
        transform.position = targetTransform.position + offset;
    }
}

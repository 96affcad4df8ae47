/*
 * Keeps this object at the target's position plus a fixed offset.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;

    public Vector3 offset = Vector3.zero;

    // Update is called once per frame
    void LateUpdate()
    {
        transform.position = targetTransform.position + offset;
    }
}

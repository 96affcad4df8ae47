/*
 * Each physics step, this object takes the target's position and only the yaw of rotationCam.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour
{
    public Transform rotationCam;
    public Transform targetTransform;
    public Vector3 eulerAngles;

    private Transform thisTransform;

    // Start is called before the first frame update
    void Start()
    {
        thisTransform = transform;
    }

    void FixedUpdate()
    {
        thisTransform.position = targetTransform.position;

        eulerAngles = rotationCam.rotation.eulerAngles;

        // Pitch and roll are dropped: a rotationCam angle of (30, 90, 0) becomes (0, 90, 0).
        thisTransform.rotation = Quaternion.Euler(0, eulerAngles.y, 0);
    }
}

/*
 * While the game runs and shake is positive, each frame sets this object to the camera's local
 * position plus a random offset within shakeAmount, and counts shake down.
 */
using UnityEngine;

public class CameraShake : BallMonoBehaviour
{
    // How long the object should shake for.
    public float shake;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.1f;
    public float decreaseFactor = 1.0f;

    void Update()
    {

        if (gameManager.IsGame())
        {
            if (shake > 0)
            {
                Vector3 currentCamPosition = gameManager.GetCameraGame().GetComponent<ChangeCameraPosition>().GetCurrentTransformPositionCam().localPosition;
                transform.localPosition = currentCamPosition + Random.insideUnitSphere * shakeAmount;


                // A shake of 0.5 lasts half a second at factor 1.
                shake -= Time.deltaTime * decreaseFactor;
            }
        }


    }
}

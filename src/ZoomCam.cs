/*
 * Every frame, sets the field of view of the CameraGame camera to the slider value times offset; a
 * value of 4 gives 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomCam : MonoBehaviour
{

    GameObject camGO;
    public float zoomSlideGet;
    public float offset = 15f;
    // Start is called before the first frame update
    void Start()
    {
        camGO = GameObject.Find("CameraGame");
    }

    // Update is called once per frame
    void Update()
    {
        zoomSlideGet = GetComponent<Slider>().value;
        camGO.GetComponent<Camera>().fieldOfView = zoomSlideGet * offset;
    }
}

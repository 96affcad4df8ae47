/*
 * Every frame, enables this box collider while the robot's head is open and disables it otherwise,
 * toggling only when the two differ.
 */
using UnityEngine;

public class ColliderTube : BallMonoBehaviour
{
    BoxCollider m_collider;

    // Use this for initialization
    void Start()
    {
        base.Start();

        m_collider = gameObject.GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_collider.enabled == false && gameManager.GetRobot().IsHeadOpen()) {
            m_collider.enabled = true;
        }else if (m_collider.enabled == true && gameManager.GetRobot().IsHeadOpen() == false) {
            m_collider.enabled = false;
        }
    }
}

/*
 * Spins the object about each enabled local axis at speedHelice degrees per second while on is
 * true; with several axes set, the rotations are applied Z, then X, then Y each step.
 */
using UnityEngine;

public class TurnHelice : BallMonoBehaviour
{
    public bool X, Y, Z;
    public bool on;
    public int speedHelice = 10;
    void Start()
    {
        base.Start();
    }

    void FixedUpdate()
    {
        if(on)
        {
            if(Z)
            {
                transform.Rotate(Vector3.forward * speedHelice * Time.deltaTime, Space.Self);
            }
            if (X)
            {
                transform.Rotate(Vector3.right * speedHelice * Time.deltaTime, Space.Self);
            }
            if (Y)
            {
                transform.Rotate(Vector3.up * speedHelice * Time.deltaTime, Space.Self);
            }
        }       
    }
}

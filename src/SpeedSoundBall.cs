using UnityEngine;

public class SpeedSoundBall : BallMonoBehaviour
{
    // SCRIPT POUR LE SON DE LA BALLE QUI VA EN VITESSE
    // LE PITCH DU SON AUGMENTE EN FONCTION DE LA VITESSE DE LA BALLE
    public float speed;
    Rigidbody rigidBody;
    public float diffPitch = 0.5f;

    // Use this for initialization
    void Start()
    {
        base.Start();
        rigidBody = transform.GetComponent<Rigidbody>();
    }
	
    // Update is called once per frame
    void FixedUpdate()
    {
        if (gameManager.IsGame())
        {
            speed = transform.GetComponent<Rigidbody>().velocity.magnitude;
            audioManager.audioSourceSpeedBall.pitch = speed * diffPitch;
        }
        else
        {
            if (audioManager.audioSourceSpeedBall.pitch != 0)
            {
                audioManager.audioSourceSpeedBall.pitch = 0;
            }
        }
    }
}

/*
 * Spinning collectible: the first ball contact marks it caught, swaps in the pick-up effects,
 * hides the mesh, plays a sound, counts a mini-star with gameManager and destroys the object one
 * second later.
 */
using UnityEngine;
using DG.Tweening;

public class Star : BallMonoBehaviour
{
    public GameObject sparcks;
    public GameObject fireball;
    public GameObject AfterBurner;
    public float speed;
    bool catched;


    void Start()
    {
        base.Start();
    }

    public void OnTriggerEnter(Collider myTrigger)
    {
        // The catched flag keeps another contact during the one-second delay from counting the
        // star twice.
        if (!catched && myTrigger.gameObject.name == Config.BALL_NAME)
        {
            catched = true;
            sparcks.SetActive(true);
            fireball.SetActive(true);
            AfterBurner.SetActive(false);

            GetComponent<MeshRenderer>().enabled = false;
            audioManager.PlayStarsSound();
            Invoke("DestroyGO", 1f);

            gameManager.PickMiniStar();
        }
    }

    void FixedUpdate()
    {
        transform.Rotate(Vector3.up * speed * Time.deltaTime, Space.World);
    }

    void DestroyGO()
    {
        Destroy(this.gameObject);
    }

}

/*
 * Moves a platform back and forth along any enabled local axis while the game runs, either
 * constantly or, with moveOnEnter, only while the ball is on it. Hitting a ColliderPlatform
 * trigger stops it with side 0 and, after timePause, flips the direction using beforeSide. When
 * the ball is destroyed, the platform returns to the local position stored in OnEnable.
 */
using UnityEngine;

public class TranslatePlatform : BallMonoBehaviour, IOnDestroyBall
{
    //SCRIPT POUR CONTROLE LES PLATEFORMES QUI BOUGENT
    public bool moveOnX;
    public bool moveOnY;
    public bool moveOnZ;
    public bool moveOnEnter;
    bool isThere;

    public Vector3 originalPos;
    /// <summary>
    /// Direction multiplier: 1 or -1 while moving, 0 while paused at an end.
    /// </summary>
    public float side = 1;
    public float speed = 2;
    public float timePause = 1;
    /// <summary>
    /// Remembers the last moving direction, since side is 0 during the pause; ChangeMovePlatform
    /// sets side to its opposite.
    /// </summary>
    public float beforeSide = 1;

    void OnEnable()
    {
        originalPos = transform.localPosition;
    }

    void Start()
    {
        base.Start();
        gameManager.SetOnDestroyBallListener(this);
    }

    void FixedUpdate()
    {
        if (gameManager.IsGame() && moveOnX && !moveOnEnter)
        {
            // Translate works in local space; each enabled axis moves speed units per second, e.g.
            // speed 2 over 0.5 s moves 1 unit.
            transform.Translate(Vector3.right * side * speed * Time.deltaTime);
        }

        if (gameManager.IsGame() && moveOnZ && !moveOnEnter)
        {
            transform.Translate(Vector3.forward * side * speed * Time.deltaTime);
        }
        if (gameManager.IsGame() && moveOnY && !moveOnEnter)
        {
            transform.Translate(Vector3.up * side * speed * Time.deltaTime);
        }

        if (gameManager.IsGame() && moveOnX && moveOnEnter && isThere)
        {
            transform.Translate(Vector3.right * side * speed * Time.deltaTime);
        }
        if (gameManager.IsGame() && moveOnZ && moveOnEnter && isThere)
        {
            transform.Translate(Vector3.forward * side * speed * Time.deltaTime);
        }
        if (gameManager.IsGame() && moveOnY && moveOnEnter && isThere)
        {
            transform.Translate(Vector3.up * side * speed * Time.deltaTime);
        }

    }

    public void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.tag == "ColliderPlatform")
        {
            side = 0;
            Invoke("ChangeMovePlatform", timePause);
        }
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            isThere = true;
        }
    }

    public void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {
            isThere = false;
        }
    }

    public void OriginalPositionReset()
    {
        isThere = false;
        transform.localPosition = originalPos;
    }

    public void ChangeMovePlatform()
    {
        if(beforeSide == 1)
        {
            side = -1;
            beforeSide = -1;
        }
        else if (beforeSide == -1)
        {
            side = 1;
            beforeSide = 1;
        }
    }

    public void OnDestroyBall()
    {
        OriginalPositionReset();
    }
}

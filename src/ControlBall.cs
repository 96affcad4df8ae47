/*
 * Drives the player's rolling ball. On each physics step in the game state it reads keyboard axes,
 * device tilt measured against a calibration reading, or the on-screen joystick. It turns that
 * input into an acceleration in the frame of the `direction` transform, clamps velocity, and
 * applies wind and jump-zone forces. LateUpdate spins the mesh to match the distance travelled.
 * Start registers the ball with gameManager. Pause, map, event and loading callbacks freeze the
 * body, and OnGame unfreezes it and restores the saved velocity. Ball creation runs a timed start
 * sequence, and ball destruction leads to a delayed respawn at the checkpoint or start position
 * unless the lives are used up.
 */
using System;
using System.Diagnostics;
using DG.Tweening;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = System.Random;

public class ControlBall : BallMonoBehaviour, IOnPause, IOnGame, IOnPreGame, IOnMap, IOnCreateBall, IOnDestroyBall,
    IOnLoading, IOnEventAnimation
{
    private Vector3 previousPosition;
    private Vector3 startPosition;
    private Vector3 lastVelocityWhenPause;

    public Vector3 move = Vector3.zero;
    private Vector3 lastPosition;

    private Joystick joystick;

    private new Rigidbody rigidbody;

    public float vitesse;
    public float speedNormal;
    public float speedSlow;
    public float maxSpeed;
    public float maxVelocity;
    private float circ;
    public GameObject joystickLeft;
    public GameObject heliceCollider;
    public GameObject JumpZoneCollider;
    public GameObject corpsRobot;

    public Vector3 velocity;
    public Vector3 newDirection;

    //using to point forward in the rotational plane
    public Transform direction;
    public bool isGrounded = true;
    public float slowVelocity = 1.05f;

    public bool control = true;

    //Les bool à mettre a false en release
    public bool isInWindZone = false;
    public bool isInJumpZone = false;
    public bool keyBoardControl = false;
    public bool invincible;
    public bool isInverseControl;

    private int screenWidthMiddle;

    private void Awake()
    {
        // Runs in Awake so the camera and respawn tweens used below find DOTween already set up;
        // only errors are logged.
        DOTween.Init(recycleAllByDefault: false, useSafeMode: true, logBehaviour: LogBehaviour.ErrorsOnly);
    }

    void Start()
    {
        base.Start();
        // Circumference from the collider's half-width, e.g. extents.x 0.5 gives about 3.14;
        // LateUpdate uses it to turn distance into degrees of roll.
        circ = 2 * Mathf.PI * this.GetComponent<Collider>().bounds.extents.x;
        previousPosition = transform.position;
        // Respawn falls back to this position when no checkpoint has been reached.
        startPosition = transform.position;
        gameManager.SetOnPauseListener(this);
        gameManager.SetOnGameListener(this);
        gameManager.SetOnPreGameListener(this);
        gameManager.SetOnCreateBallListener(this);
        gameManager.SetOnDestroyBallListener(this);
        gameManager.SetOnMapListener(this);
        gameManager.SetOnLoadingListener(this);
        gameManager.SetOnEventAnimationListener(this);
        joystick = joystickLeft.GetComponent<Joystick>();
        rigidbody = GetComponent<Rigidbody>();
        // Integer division, e.g. 1080 px gives 540; LeftScreenTouched compares touch x against it.
        screenWidthMiddle = Screen.width / 2;
    }

    void FixedUpdate()
    {
        // Working copy: the clamps below edit it, and it is written back only when there is input.
        velocity = rigidbody.velocity;
        vitesse = transform.GetComponent<Rigidbody>().velocity.magnitude;

        if (gameManager.IsGame())
        {
            // Only the sensor mode with a left-half touch switches to speedSlow.
            var speed = speedNormal;
            var gameplay = BallPlayerPrefs.GetInstance().GetGameplay();
            if (keyBoardControl)
            {
                //GetAxis prends en compte les flèchés ou les touche WASD càd les axes horizontal et vertical
                move.x = Input.GetAxis("Horizontal");
                move.z = Input.GetAxis("Vertical");
            }
            else if (gameplay == Config.GAMEPLAY_SENSOR)
            {
                if (LeftScreenTouched())
                {
                    speed = speedSlow;
                }

                // Tilt relative to the calibration values kept on gameManager, times the
                // sensitivity: acceleration.x 0.3, start 0.1 and sensitivity 2 give move.x 0.4.
                move.x = (Input.acceleration.x - gameManager.startAccelerationInputX) *
                         BallPlayerPrefs.GetInstance().GetSensibilitySensor();
                move.z = (Input.acceleration.y - gameManager.startAccelerationInputY) *
                         BallPlayerPrefs.GetInstance().GetSensibilitySensor();

                // Dead zone: a squared length under 0.001 (length under about 0.032) counts as no
                // input.
                if (move.sqrMagnitude < 0.001)
                {
                    move = Vector3.zero;
                }
            }
            else if (gameplay == Config.GAMEPLAY_TOUCH)
            {
                // Joystick output is in -1..1; its y drives world-forward z.
                move.x = joystick.position.x;
                move.z = joystick.position.y;
            }

            // With no input the ball gets no force and no velocity rewrite, so physics alone moves
            // it.
            if (move != Vector3.zero)
            {
                //et je change l'orientation de cet angle pour qu'il regarde forward, je ne vais gérer que les 2/3 axes nécessaires (x et z)
                newDirection = direction.TransformDirection(move);
                //Quand on bouge notre capteur en avant, mouvement de la bille pour la porter en avant
                newDirection = newDirection * speed * Time.deltaTime;

                // When control is false, input adds no force but the velocity write-back below
                // still happens; inverse control pushes the opposite way.
                if (control && !isInverseControl)
                {
                    rigidbody.AddForce(newDirection, ForceMode.Acceleration);
                }
                else if (control && isInverseControl)
                {
                    rigidbody.AddForce(-newDirection, ForceMode.Acceleration);
                }

                //Ralentissement de la boule lors d'un appui sur l'écran
                if (gameplay == Config.GAMEPLAY_SENSOR && LeftScreenTouched())
                {
                    // Divides by slowVelocity every step: with 1.05, speed drops to about 95% per
                    // step, about 61% after ten. No clamping is applied in this branch.
                    velocity = velocity / slowVelocity;
                }
                else
                {
                    // Each axis is clamped on its own, so the overall speed can exceed
                    // maxVelocity: with maxVelocity 10, (12, 0, -15) becomes (10, 0, -10).
                    if (rigidbody.velocity.x > maxVelocity)
                    {
                        velocity.x = maxVelocity;
                    }
                    else if (rigidbody.velocity.x < -maxVelocity)
                    {
                        velocity.x = -maxVelocity;
                    }

                    if (rigidbody.velocity.y > maxVelocity)
                    {
                        velocity.y = maxVelocity;
                    }
                    else if (rigidbody.velocity.y < -maxVelocity)
                    {
                        velocity.y = -maxVelocity;
                    }

                    if (rigidbody.velocity.z > maxVelocity)
                    {
                        velocity.z = maxVelocity;
                    }
                    else if (rigidbody.velocity.z < -maxVelocity)
                    {
                        velocity.z = -maxVelocity;
                    }
                }

                // Falling speed on y is limited only on steps where there is input.
                rigidbody.velocity = velocity;
            }

            // newDirection keeps its last value when input stops, so the robot body keeps facing
            // the last direction of travel.
            if (newDirection != Vector3.zero)
            {
                //Rotation du corps du robot en fonction du déplacement de la bille
                corpsRobot.transform.rotation = Quaternion.LookRotation(newDirection, Vector3.up);
            }

            if (isInWindZone)
            {
                // Pushes along world -x by the helice's windSpeed for as long as the flag is set.
                rigidbody.AddForce(Vector3.left * heliceCollider.GetComponent<ColliderVentil>().windSpeed * Time.deltaTime);
            }

            if (isInJumpZone)
            {
                // Applies an impulse on every physics step spent in the zone, not once per entry.
                rigidbody.AddForce(
                    Vector3.up * JumpZoneCollider.GetComponent<PlatformJump>().forceJump * Time.deltaTime,
                    ForceMode.Impulse
                );
            }
        }
    }

    private bool LeftScreenTouched()
    {
        // True as soon as any active touch lies in the left half of the screen.
        var touchCount = Input.touchCount;
        if (touchCount > 0)
        {
            for (int i = 0; i < touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.position.x < screenWidthMiddle)
                {
                    return true;
                }
            }
        }

        return false;
    }

    void LateUpdate()
    {
        if (gameManager.IsGame())
        {
            Vector3 movement = transform.position - previousPosition;
            // Turning the displacement 90° about y gives the roll axis. Moving +1 on x with circ
            // 3.14 gives Euler (0, 0, about -114.6) in world space.
            movement = new Vector3(movement.z, 0, -movement.x);
            transform.Rotate(movement / circ * 360, Space.World);
            // Updated only during play, so displacement during pauses is not turned into roll.
            previousPosition = transform.position;
        }
    }

    public void OnPause()
    {
        PauseBall();
    }

    public void OnPreGame()
    {
    }

    public void OnGame()
    {
        rigidbody.constraints = RigidbodyConstraints.None;
        // Zero means nothing was saved. Clearing the value lets the next pause record a fresh
        // velocity.
        if (lastVelocityWhenPause != Vector3.zero)
        {
            rigidbody.velocity = lastVelocityWhenPause;
            lastVelocityWhenPause = Vector3.zero;
        }
    }

    public void OnMap()
    {
        PauseBall();
    }

    public void OnEventAnimation()
    {
        PauseBall();
    }

    public void OnCreateBall()
    {
        if (gameManager.GetCheckPointManager() != null &&
            gameManager.GetCheckPointManager().currentCheckPoint != null)
        {
            GameObject currentCheckPoint = gameManager.GetCheckPointManager().currentCheckPoint;
            // Tilts the camera pivot 3° on x and turns it to the checkpoint's heading over one
            // second.
            var newRotation = new Vector3
            {
                x = 3,
                y = currentCheckPoint.transform.rotation.eulerAngles.y,
                z = 0
            };
            gameManager.GetCameraPivot().transform.DOLocalRotate(newRotation, 1f);
        }
        else
        {
            gameManager.GetCameraPivot().transform.DOLocalRotate(Vector3.zero, 1f);
        }


        // Holds the ball still during a sequence: sensor recalibration and PreGame at 1s,
        // GameOrPreGame at 1.5s, robot head and neck opening at 2s. These string-based Invoke
        // calls break without warning if the named methods are renamed.
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        gameManager.Invoke("SensorRecalibrate", 1f);
        gameManager.Invoke("PreGame", 1f);
        Invoke("GameOrPreGame", 1.5f);
        gameManager.GetRobot().Invoke("OpenHead", 2f);
        gameManager.GetRobot().Invoke("OpenCacheCou", 2f);
    }

    public void GameOrPreGame()
    {
        gameManager.CreatePopupGoIfNeeded(0);
    }

    public void OnDestroyBall()
    {
        // One-second delay before RespawnBall.
        Invoke("RespawnBall", 1f);
    }

    public void OnLoading()
    {
        // Freezes the body but, unlike PauseBall, saves no velocity.
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    private void PauseBall()
    {
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        // Only the first of several pause-type callbacks before OnGame records the velocity.
        if (lastVelocityWhenPause == Vector3.zero)
        {
            lastVelocityWhenPause = rigidbody.velocity;
        }
    }

    //CONTROLLE SAUT -------------------------------------
    void OnCollisionEnter(Collision theCollision)
    {
        // isGrounded follows contacts with objects tagged floor; this class never reads it.
        if (theCollision.gameObject.tag == "floor")
        {
            isGrounded = true;
        }
    }

    void OnCollisionExit(Collision theCollision)
    {
        if (theCollision.gameObject.tag == "floor")
        {
            isGrounded = false;
        }
    }

    //FIN
    public void OnTriggerEnter(Collider myTrigger)
    {
        // Only during play; the game-over trigger is matched by its object name.
        if (gameManager.IsGame() && myTrigger.gameObject.name == "GameOverCollider")
        {
            gameManager.GetRobot().CloseAll();
            gameManager.DestroyBall();
        }
    }

    public void RespawnBall()
    {
        // Without a checkpoint manager the ball is never respawned.
        if (gameManager.GetCheckPointManager() != null)
        {
            var canRespawn = true;
            var worldManager = WorldManager.GetInstance();
            
            if (worldManager.currentLevel != null)
            {
                // Respawn is refused once failures reach the lives: nbLifes 3 with 3 failures
                // blocks it. Without a current level there is no limit.
                if (worldManager.currentLevel.nbLifes <= gameManager.GetNbFail())
                {
                    canRespawn = false;
                }
            }
            
            if (canRespawn)
            {
                GameObject checkPoint = gameManager.GetCheckPointManager().currentCheckPoint;
                Vector3 respawnPosition = checkPoint != null
                    ? checkPoint.GetComponent<CheckPoint>().positionCheckPoint.position
                    : startPosition;
                // The move tweens over one second while velocity is cleared at once.
                // previousPosition is set to the destination so LateUpdate measures roll from
                // there.
                transform.DOMove(respawnPosition, 1f);
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                previousPosition = respawnPosition;
                transform.rotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Drone : BallMonoBehaviour
{
    //on veut le faire tirer si la boule passe dans son collider
    
    [Header("Targets")]
    public GameObject goTargetPlayer;

    Vector3 target;

    public GameObject goFirePoint;

    Vector3 origin;

    [Header("Drone Mode")] public boolType Mode;

    //begin setting Drone Patrol

    [Header("Patrol Settings")] [Space(10)]
    UnityEngine.AI.NavMeshAgent agent;

    public bool patrolActiveOnStart;
    bool patrolInProgress = false;
    public Transform[] points;
    private int destPoint;

    bool ballIsThere = false;
    IEnumerator launchProjectiles;

    //end setting Drone Patrol

    //begin setting Drone Replacement

    Vector3 lineRendererDirection;
    Vector3 lastAgentVelocity;

    UnityEngine.AI.NavMeshPath lastAgentPath;

    //fin setting Drone Replacement

    //begin setting Drone Gravity

    [Header("Gravity Settings")] [Space(10)]

    public float gravityPuissance = 0.5f;

    //end setting Drone Gravity

    //begin setting Drone Shoot

    [Header("Shoot Settings")] [Space(10)]

    public int intervallShoot = 2;

    public int shootPuissance = 70;

    //end setting Drone Shoot

    void Start()
    {
        base.Start();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        if (patrolActiveOnStart == true)
        {
            patrolInProgress = true;
        }
        else
        {
            agent.enabled = false;
        }
    }

    void FixedUpdate()
    {
        target = goTargetPlayer.transform.position;
        origin = goFirePoint.transform.position;

        if (patrolInProgress == false)
        {
            lineRendererDirection = (this.transform.position - target).normalized;
            this.transform.rotation = Quaternion.LookRotation(-lineRendererDirection, Vector3.down);
        }

        if ((ballIsThere == true) && (Mode != boolType.Inactive))
        {
            Laser();
            gameManager.GetCameraGame().GetComponent<CameraShake>().shake = 100;
            audioManager.PlayGateSound();
        }

        if ((ballIsThere == true) && (gameManager.IsDestroyingBall() == true))
        {
            ballIsThere = false;
            gameObject.GetComponent<LineRenderer>().enabled = false;
            gameManager.GetCameraGame().GetComponent<CameraShake>().shake = 0;
            if (launchProjectiles != null) StopCoroutine(launchProjectiles);
        }

        if ((agent.enabled == true) && (patrolInProgress == true) && (!agent.pathPending) &&
            (agent.remainingDistance < 0.5f))
            GotoNextPoint();
    }

    void Laser()
    {
        gameObject.GetComponent<LineRenderer>().enabled = true;
        gameObject.GetComponent<LineRenderer>().SetPosition(0, origin);
        gameObject.GetComponent<LineRenderer>().SetPosition(1, target);
    }

    public void GotoNextPoint()
    {
        // Returns if no points have been set up
        if (points.Length == 0)
            return;

        // Set the agent to go to the currently selected destination.
        agent.destination = points[destPoint].position;

        // Choose a random point in the array as the next destination.
        //Mettre 1 à la place de 0 pour enlever la position de spawn soit "Points 0" dans la liste de point.
        destPoint = points.Length > 1 ? UnityEngine.Random.Range(1, points.Length) : 0;
    }

    public void OnTriggerEnter(Collider otherTrigger)
    {
        if ((gameManager.IsGame()) && (otherTrigger.gameObject.name == Config.BALL_NAME))
        {
            ballIsThere = true;

            if (patrolInProgress == true)
            {
                patrolInProgress = false;
                agent.Stop();
                agent.enabled = false;
            }

            if (Mode == boolType.Shoot)
            {
                launchProjectiles = LaunchProjectiles();
                StartCoroutine(launchProjectiles);
            }
        }
    }

    public void OnTriggerStay(Collider otherTrigger)
    {
        if ((gameManager.IsGame()) && (otherTrigger.gameObject.name == Config.BALL_NAME))
        {
            if (Mode == boolType.GravityLow)
            {
                Vector3 distance = (this.transform.position - otherTrigger.transform.position) * gravityPuissance;
                otherTrigger.GetComponent<Rigidbody>().AddForce(distance);
            }

            if (Mode == boolType.GravityPlus)
            {
                Vector3 distance = (this.transform.position - otherTrigger.transform.position) * gravityPuissance;
                otherTrigger.GetComponent<Rigidbody>().AddForce(-distance);
            }
        }
    }

    public void OnTriggerExit(Collider otherTrigger)
    {
        if ((gameManager.IsGame()) && (otherTrigger.gameObject.name == Config.BALL_NAME))
        {
            ballIsThere = false;
            gameObject.GetComponent<LineRenderer>().enabled = false;
            gameManager.GetCameraGame().GetComponent<CameraShake>().shake = 0;
            if (launchProjectiles != null) StopCoroutine(launchProjectiles);
            if (patrolActiveOnStart == true)
            {
                agent.enabled = true;
                patrolInProgress = true;
                agent.Resume();
            }
        }
    }

    public IEnumerator LaunchProjectiles()
    {
        while (ballIsThere == true)
        {
            var projectile =
                Object.Instantiate(Resources.Load("ProjectileTowerDrone")) as
                    GameObject;
            projectile.transform.parent = transform;
            projectile.transform.position = goFirePoint.transform.position;
            projectile.GetComponent<Rigidbody>().AddForce((-lineRendererDirection) * shootPuissance, ForceMode.Impulse);
            yield return new WaitForSeconds(intervallShoot);
        }
    }

    //nouvelle enum pour check les cas d'animation (tiré/gravité a mettre)
    public enum boolType
    {
        Inactive, //off
        GravityPlus, // push the player away from the drone (type bounce)
        GravityLow, // pull the player towards the drone (type suction)
        Shoot
    }
}

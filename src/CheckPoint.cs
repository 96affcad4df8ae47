/*
 * Tracks the checkpoint the ball last passed. When the ball enters the trigger during play or
 * pre-game, the checkpoint manager's previous checkpoint is switched off, and this one is stored
 * and lit with sound. A lit checkpoint shows green particles and a green material, and an unlit
 * one shows cyan particles and a blue material. Nearness callbacks separately toggle the particles
 * object and the gate spinner.
 */
using UnityEngine;

public class CheckPoint : BallMonoBehaviour, IBallIsNearListener
{
    public Transform positionCheckPoint;
    Animator animator;

    public GameObject particlesCheckpoint;

    public TurnHelice gateTurnHelice;

    public bool initialCheckPoint;

    public Transform checkpointMesh;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Start()
    {

        base.Start();
    }

    public void OnTriggerEnter(Collider myTrigger)
    {

        // The ball is recognised by its object name, not by a tag or a component.
        if (myTrigger.gameObject.name == Config.BALL_NAME)
        {

            if (gameManager.GetCheckPointManager() != null && (gameManager.IsGame() || gameManager.IsPreGame()))
            {

                GameObject oldCheckpoint = gameManager.GetCheckPointManager().currentCheckPoint;
                // Re-entering the checkpoint that is already current does nothing, so the sound
                // does not repeat.
                if (oldCheckpoint == null || (oldCheckpoint != null && oldCheckpoint.GetInstanceID() != gameObject.GetInstanceID()))
                {
                    if (oldCheckpoint != null)
                    {
                        oldCheckpoint.GetComponent<CheckPoint>().Off();
                    }

                    gameManager.GetCheckPointManager().currentCheckPoint = this.gameObject;
                    On(true);
                }

            }

        }

    }

    public void On(bool playSound)
    {

        particlesCheckpoint.GetComponent<ParticleSystem>().startColor = new Color(0, 1, 0, 1);
        // Both animator flags are set on every call so that neither is left over from the previous
        // call.
        animator.SetBool("off", false);
        animator.SetBool("on", true);
        if (playSound)
        {
            audioManager.PlayCheckPointSound();
        }


        RendererUtils.changeMaterial(this.checkpointMesh, MaterialUtils.GetInstance().defaultGreenMaterial);

    }


    public void Off()
    {

        particlesCheckpoint.GetComponent<ParticleSystem>().startColor = new Color(0, 1, 1, 1);
        animator.SetBool("on", false);
        animator.SetBool("off", true);

        RendererUtils.changeMaterial(this.checkpointMesh, MaterialUtils.GetInstance().defaultBlueMaterial);
    }

    public void BallIsNear()
    {
        particlesCheckpoint.SetActive(true);
        gateTurnHelice.on = true;
    }
    public void BallIsFar()
    {
        particlesCheckpoint.SetActive(false);
        gateTurnHelice.on = false;
    }
}

/*
 * Robot that carries the ball: it registers with gameManager for win, ball-creation and
 * ball-destruction events, plays show, hide and disappear_up animator triggers for them, and
 * forwards part open and close calls to Corps. It also runs an invincibility timer: while the ball
 * is invincible, particles emit and timeLeftInvincible counts down; at zero invincibility ends and
 * the timer resets to 20 seconds. SetInvincible opens the two capots and rear body for
 * invincibility and closes them otherwise.
 */
using UnityEngine;

public class Robot : BallMonoBehaviour, IOnGameWin, IOnCreateBall, IOnDestroyBall
{
    private Animator animator;
    public Corps corps;
    public GameObject ball;
    public GameObject invincibleEffectGO;
    /// <summary>
    /// Seconds of invincibility left; counted down in FixedUpdate and reset to 20 when it runs out
    /// or the ball is destroyed.
    /// </summary>
    public float timeLeftInvincible = 20f;

    void Start()
    {
        base.Start();
        gameManager.SetOnGameWinListener(this);
        gameManager.SetOnCreateBallListener(this);
        gameManager.SetOnDestroyBallListener(this);
        animator = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (gameManager.GetControlBall().invincible)
        {
            invincibleEffectGO.GetComponent<ParticlePlayground.PlaygroundParticlesC>().emit = true;
            if (timeLeftInvincible > 0)
            {
                timeLeftInvincible -= Time.deltaTime;
            }
            else
            {
                // Ends invincibility through the robot gameManager returns, which closes the parts
                // again; the timer resets for the next time.
                gameManager.GetRobot().SetInvincible(false);
                timeLeftInvincible = 20f;
            }
        }
        else
        {
            invincibleEffectGO.GetComponent<ParticlePlayground.PlaygroundParticlesC>().emit = false;
        }
    }

    public void OpenAll()
    {
        corps.OpenAll();
    }

    public void CloseAll()
    {
        corps.CloseAll();
    }

    public void OpenHead()
    {
        corps.OpenHead();
    }

    public void CloseHead()
    {
        corps.CloseHead(false);
    }

    public bool IsHeadOpen()
    {
        return corps.IsHeadOpen();
    }

    public void OpenCacheCou()
    {
        corps.OpenCacheCou();
    }

    public void CloseCacheCou()
    {
        corps.CloseCacheCou();
    }

    public void OpenCorpsARC()
    {
        corps.OpenCorpsARC();
    }

    public void CloseCorpsARC()
    {
        corps.CloseCorpsARC();
    }

    public void OpenCapotARD()
    {
        corps.OpenCapotARD();
    }

    public void CloseCapotARD()
    {
        corps.CloseCapotARD();
    }

    public void OpenCapotARG()
    {
        corps.OpenCapotARG();
    }

    public void CloseCapotARG()
    {
        corps.CloseCapotARG();
    }

    public void OnCreateBall()
    {
        animator.SetTrigger("show");
        audioManager.PlayBallApparitionSound();
    }

    /// <summary>
    /// Clears invincibility state before hiding, so a new ball starts with no effect and no
    /// leftover timer.
    /// </summary>
    public void OnDestroyBall()
    {
        invincibleEffectGO.GetComponent<ParticlePlayground.PlaygroundParticlesC>().emit = false;
        timeLeftInvincible = 20f;
        SetInvincible(false);

        animator.SetTrigger("hide");
        audioManager.PlayBallApparitionSound();
    }

    public void OnGameWin()
    {
        animator.SetTrigger("disappear_up");
    }

    public void SetInvincible(bool invincible)
    {
        gameManager.GetControlBall().invincible = invincible;
        if (invincible)
        {
            OpenCapotARD();
            OpenCapotARG();
            OpenCorpsARC();
        }
        else
        {
            CloseCapotARD();
            CloseCapotARG();
            CloseCorpsARC();
        }
    }
}

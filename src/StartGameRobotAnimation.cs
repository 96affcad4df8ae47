/*
 * Plays the title-screen robot sequence through animator flags: the robot appears after one second
 * and opens its head and neck cover at two seconds. Once StartGame reports the click, it closes
 * head and neck cover at 0.5 s, moves toward the gate at 1.25 s and opens both capots at 1.95 s.
 */
using UnityEngine;

public class StartGameRobotAnimation : BallMonoBehaviour
{
    //SCRIPT POUR L'ANIMATION DU ROBOT DU STARTGAME
    Animator animatorRobot, animatorHead, animatorCacheCou;
    public Animator animatorCapotARD, animatorCapotARG;
    public StartGame startGame;
    public GameObject head, cacheCou;
    Animator animator;

    void Start()
    {
        base.Start();
        animatorRobot = GetComponent<Animator>();
        animatorHead = head.GetComponent<Animator>();
        animatorCacheCou = cacheCou.GetComponent<Animator>();
        Invoke("ApparitionRobot", 1);
        Invoke("OpenHead", 2);
        Invoke("OpenCacheCou", 2);
    }

    void FixedUpdate()
    {
        // Runs on every physics step after the click, scheduling the same timed calls each time;
        // the animator flags they set end up the same.
        if (startGame.isStartGameClicked)
        {
            Invoke("CloseHead", 0.5f);
            Invoke("CloseCacheCou", 0.5f);
            Invoke("GoToGate", 1.25f);
            Invoke("OpenCapotARD", 1.95f);
            Invoke("OpenCapotARG", 1.95f);
        }
    }

    public void ApparitionRobot()
    {
        animatorRobot.SetBool("show", true);
    }

    public void DisparitionRobot()
    {
        animatorRobot.SetBool("hide", true);
    }

    public void OpenHead()
    {
        animatorHead.SetBool("Showing", true);
    }

    public void CloseHead()
    {
        // Hiding is set and Showing cleared so the head animator leaves the open state.
        animatorHead.SetBool("Hiding", true);
        animatorHead.SetBool("Showing", false);
    }

    public void OpenCacheCou()
    {
        animatorCacheCou.SetBool("Up", true);

    }

    public void CloseCacheCou()
    {
        animatorCacheCou.SetBool("Down", true);
        animatorCacheCou.SetBool("Up", false);
    }

    public void OpenCapotARD()
    {
        animatorCapotARD.SetBool("Open", true);
    }

    public void OpenCapotARG()
    {
        animatorCapotARG.SetBool("Open", true);

    }

    public void GoToGate()
    {
        animatorRobot.SetBool("hideStartGameScene", true);
    }

    public void PlayApparitionSound()
    {
        audioManager.PlayBallApparitionSound();
    }
}

/*
 * One button in the level grid. UpdateViews shows the level number, the stars won and a lock
 * overlay based on the level's open status. Clicking an Opened level opens the loading popup,
 * whose finish callback loads the level's scene; clicking a not-open level shows a popup. A level
 * with status Opening stays locked until CanvasSelectLevel calls AnimateOpening; when the
 * "opening" animator state ends, OnStateExit marks it opened and removes the lock.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GarmeTo;

public class UILevel : BallMonoBehaviour, IStateMachine
{

    private Animator animator;
    private SimpleStateMachine[] statesMachine;

    public CanvasSelectLevel canvasSelectLevel;
    public Image imageBackground;

    public Image imageBlackBackground;
    public Image imageLock;

    public Image imageStar1;
    public Image imageStar2;
    public Image imageStar3;

    public TextMeshProUGUI textTitle;

    public Level level;

    // Use this for initialization
    void Awake()
    {
        // Get animator state
        animator = GetComponent<Animator>();

        // Binds the animator's SimpleStateMachine behaviours to this item so OnStateExit receives
        // the exit from "opening".
        statesMachine = animator.GetBehaviours<SimpleStateMachine>();
        foreach (SimpleStateMachine machine in statesMachine)
        {
            machine.listener = this;
        }
    }

    /// <summary>
    /// Requires level to be set first; CanvasSelectLevel assigns it just before calling this.
    /// </summary>
    public void UpdateViews()
    {
        // Text Title
        textTitle.text = string.Empty + level.number;

        MaterialUtils materialUtils = MaterialUtils.GetInstance();

        // All stars start as lost, then the first GetStarsWin of them switch to won; a result of 3
        // lights all three.
        imageStar1.sprite = materialUtils.spriteStarLoose;
        imageStar2.sprite = materialUtils.spriteStarLoose;
        imageStar3.sprite = materialUtils.spriteStarLoose;

        int nbStarsWin = level.GetStarsWin();
        if (nbStarsWin > 0)
        {
            if (nbStarsWin >= 1)
            {
                imageStar1.sprite = materialUtils.spriteStarWin;
            }
            if (nbStarsWin >= 2)
            {
                imageStar2.sprite = materialUtils.spriteStarWin;
            }
            if (nbStarsWin == 3)
            {
                imageStar3.sprite = materialUtils.spriteStarWin;
            }
        }

        UpdateOpenLevel();
    }

    private void UpdateOpenLevel()
    {
        // Opening and not-open look the same here; only Opened removes the lock and the dark
        // background.
        if (level.isOpen() == World.StatusOpen.Opened)
        { // This level is open

            imageLock.gameObject.SetActive(false);
            imageBlackBackground.gameObject.SetActive(false);
        }
        else if(level.isOpen() == World.StatusOpen.Opening)
        { // This level is open because previous level is Passed

            imageLock.gameObject.SetActive(true);
            imageBlackBackground.gameObject.SetActive(true);
        }
        else
        { // Level is locked 
            imageLock.gameObject.SetActive(true);
            imageBlackBackground.gameObject.SetActive(true);
        }
    }

    public void OnClickLevel()
    {
        audioManager.PlayButtonPopupSound();

        // A click on an Opening level does nothing beyond the sound. Any other status except
        // Opened gets the locked popup, where both buttons just dismiss it.
        if (level.isOpen() == World.StatusOpen.Opened)
        {
            ShowLoading();
        }
        else if (level.isOpen() != World.StatusOpen.Opening)
        {
            PopupSimple popup = gameManager.CreateSimplePopup();
            popup.title = LocalizationManager.GetInstance().Value("PopupLevelLockedTitle");
            popup.message = LocalizationManager.GetInstance().Value("PopupLevelLockedDesc");
            popup.messageButtonCenter = LocalizationManager.GetInstance().Value("PopupLevelLockedButtonOk");

            // Set function callback
            popup.delegateClickYes = delegate ()
            {
                popup.Dismiss();
            };

            // Set function callback
            popup.delegateClickNo = delegate ()
            {
                popup.Dismiss();
            };

            // Set function callback
            popup.delegateOnDismiss = delegate ()
            {
            };
        }
    }

    public void ShowLoading()
    {
        gameManager.CreatePopupLoading();
        
        // Fetches the loading popup from gameManager after creating it and hooks LoadWorld as its
        // finish callback.
        gameManager.GetPopupLoading().delegateOnFinish = delegate () {
            LoadWorld();
        };
    }

    public void LoadWorld() {
        // The scene load is queued on UnityMainThreadDispatcher, so it runs on Unity's main thread
        // whichever thread calls the finish callback.
        UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            Application.LoadLevel(this.level.sceneName);
        });
    }


    /// <summary>
    /// True fires the animated "showing" trigger and false the immediate "show"; animateHide does
    /// the same with "hiding" and "hide".
    /// </summary>
    public void animateShow(bool animate)
    {
        if (animate)
        {
            animator.SetTrigger("showing");
        }
        else
        {
            animator.SetTrigger("show");
        }
    }

    public void animateHide(bool animate)
    {
        if (animate)
        {
            animator.SetTrigger("hiding");
        }
        else
        {
            animator.SetTrigger("hide");
        }
    }

    public void AnimateOpening()
    {
        // Only levels with status Opening animate; any other status is left unchanged.
        if (level.isOpen() == World.StatusOpen.Opening)
        {
            audioManager.PlayCheckPointSound();
            animator.SetTrigger("opening");
        }
    }

    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The level is marked opened only after the opening animation leaves its state, and then
        // the lock overlay is refreshed.
        if (stateInfo.IsName("opening"))
        {
            level.setOpened();
            UpdateOpenLevel();
        }
    }
}

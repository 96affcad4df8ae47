/*
 * One world card in the world list. Start looks up the World for worldNumber and shows its name,
 * won and total stars, a photo from Resources and a lock overlay. On click, an Opening world plays
 * the unlock animation, an Opened world is passed to CanvasSelectLevel.OnWorldClicked, and a
 * NotOpen world shows a popup naming the stars required and the previous world. When the "opening"
 * state ends, OnStateExit marks the world opened, so the first click unlocks it and a later click
 * selects it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GarmeTo;

public class UIWorld : BallMonoBehaviour, IStateMachine {
    private Animator animator;
    private SimpleStateMachine[] statesMachine;

    public CanvasSelectLevel canvasSelectLevel;
    public GameObject imageBackground;
    public Image imagePhoto;

    public Image imageBlackBackground;
    public Image imageLock;
    public TextMeshProUGUI textNbStars;
    public Image imageStars;
    public TextMeshProUGUI textTitle;

    public Sprite lock1;
    public Sprite lock2;

    /// <summary>
    /// Set per card; Start resolves it into world, which the click and animation methods read.
    /// </summary>
    public int worldNumber;

    World world;
    private Animator animatorLock;

    // Use this for initialization
    void Awake () {
        // Get animator state
        animator = GetComponent<Animator>();
        RefreshStatsMachines();
    }

    void Start()
    {
        base.Start();

        world = WorldManager.GetInstance().worlds.GetWorld(worldNumber);
        textTitle.text = world.name;
        // Shown as won/total, for example "7/15".
        textNbStars.text = (world.levels.GetAllStarsWin())+ "/" + (world.levels.GetTotalStars());

        // The path is ImagesWorld/world_ followed by the world number; a missing asset leaves the
        // sprite null.
        imagePhoto.sprite = Resources.Load("ImagesWorld/world_" + world.number, typeof(Sprite)) as Sprite;

        UpdateOpenWorld();
    }

    /// <summary>
    /// Public so CanvasSelectLevel.ShowWorlds can rebind the animator behaviours to this card each
    /// time the list is shown.
    /// </summary>
    public void RefreshStatsMachines() {
        statesMachine = animator.GetBehaviours<SimpleStateMachine>();
        foreach (SimpleStateMachine machine in statesMachine)
        {
            machine.listener = this;
        }
    }


    private void UpdateOpenWorld() {
        // Opening uses lock2 and not-open uses lock1; both keep the dark background, and only
        // Opened clears it.
        if (world.isOpen() == World.StatusOpen.Opened)
        { // Is already open
            imageLock.gameObject.SetActive(false);
            imageBlackBackground.gameObject.SetActive(false);
        } else if (world.isOpen() == World.StatusOpen.Opening)
        {
            imageLock.sprite = lock2;
            imageLock.gameObject.SetActive(true);
            imageBlackBackground.gameObject.SetActive(true);
        } else
        {
            imageLock.sprite = lock1;
            imageLock.gameObject.SetActive(true);
            imageBlackBackground.gameObject.SetActive(true);
        }
    }

    public void OnClickWorld()
    {

        if (world.isOpen() == World.StatusOpen.Opening)
        {
            audioManager.PlayCheckPointSound();
            AnimateOpening();
        }
        else if (world.isOpen() == World.StatusOpen.Opened)
        {
            audioManager.PlayButtonPopupSound();
            canvasSelectLevel.OnWorldClicked(world);
        }
        else if (world.isOpen() == World.StatusOpen.NotOpen)
        {
            audioManager.PlayButtonPopupSound();
            PopupSimple popup = gameManager.CreateSimplePopup();
            popup.title = LocalizationManager.GetInstance().Value("PopupWorldLockedTitle");

            string msg = LocalizationManager.GetInstance().Value("PopupWorldLockedDesc");

            // In the localized text, {0} receives nbStarsRequired and {1} the previous world's
            // name. Without a named previous world, the text is shown unformatted.
            World worldPrevious = WorldManager.GetInstance().worlds.GetWorld(world.previousWorldNumber);
            if(worldPrevious != null && worldPrevious.name != null)
            {
                msg = string.Format(msg, world.nbStarsRequired, worldPrevious.name);
            }

            popup.message = msg;
            popup.messageButtonCenter = LocalizationManager.GetInstance().Value("PopupWorldLockedButtonOk");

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
        if (world.isOpen() == World.StatusOpen.Opening)
        {
            this.animator.SetTrigger("opening");
        }
    }

    /// <summary>
    /// Called by CanvasSelectLevel when its animator enters "hide" on the world list, so worlds
    /// that can be unlocked get the "canOpen" hint.
    /// </summary>
    public void AnimateCanOpen()
    {
        if (world.isOpen() == World.StatusOpen.Opening)
        {
            animator.SetTrigger("canOpen");
        }
    }

    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // setOpened runs only after the opening animation leaves its state, and the lock overlay
        // is then refreshed to match.
        if (stateInfo.IsName("opening"))
        {
            Debug.Log("OnStateExit opening");
            world.setOpened();
            UpdateOpenWorld();
        }
    }

}

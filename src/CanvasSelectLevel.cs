/*
 * Drives a two-page menu that lists worlds, then the levels of one chosen world, and switches
 * between the pages through this object's Animator. Awake binds every SimpleStateMachine behaviour
 * to this class, so each animator state entry reaches OnStateEnter. On "showing" it hides the
 * current list; on "show" it swaps the skybox, scroll views, title and decors; on "hiding" it
 * fills the new list; on "hide" it starts unlock animations. The chosen world is kept in
 * selectedWorld and mirrored in PlayerPrefs under Config.SELECT_WORLD. OnWorldClicked and
 * OnBackClicked change it and fire the "showing" trigger.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GarmeTo.Utils;
using TMPro;
using GarmeTo;

public class CanvasSelectLevel : BallMonoBehaviour, IStateMachine {

	public Button buttonBack;
    public TextMeshProUGUI textTitle;
    public GameObject blackBackground;
    public ScrollRect scrollbarWorlds;
    public GameObject scrollbarWorldsContent;
    public ScrollRect scrollbarLevels;
    public GameObject scrollbarLevelsContent;
    public GameObject contentDecors;
    /// <summary>
    /// Rebuilt by ShowWorlds and ShowLevels. HideWorlds, HideLevels and the "hide" state reach only
    /// the entries collected there.
    /// </summary>
    private ArrayList uiWorlds;
    private ArrayList uiLevels;

    public GameObject prefabUILevel;

    private Animator animator;
    private SimpleStateMachine[] statesMachine;

    private World selectedWorld;
    private Levels levels;
    /// <summary>
    /// Item size and gaps are fractions of the levels content rect and are used directly as anchor
    /// values. A full row of five spans 5 × 0.1271354 + 4 × 0.05 ≈ 0.8357 of the width.
    /// </summary>
    private static float WIDTH = 0.1271354f;
    private static float HEIGHT = 0.2803354f;
    private static float MARGIN_WIDTH = 0.05f;
    private static float MARGIN_HEIGHT = 0.05f;
    private static int MAX_COLUMN = 5;

    void Awake()
    {
        // Get animator state
        animator = GetComponent<Animator>();

        // Each SimpleStateMachine on the animator forwards state entry and exit to this listener.
        // Without this binding, OnStateEnter below never runs.
        statesMachine = animator.GetBehaviours<SimpleStateMachine>();
        foreach (SimpleStateMachine machine in statesMachine)
        {
            machine.listener = this;
        }
        // Restores the world saved by OnWorldClicked as the current selection.
        LoadSelectedWorld();
    }

    // Use this for initialization
    void Start ()
    {
        base.Start();

        // Display Black background
        blackBackground.SetActive(true);

        uiWorlds = new ArrayList();
        uiLevels = new ArrayList();
    }
    private void LoadSelectedWorld() {
        // A missing key returns -1. Only numbers above zero select a world, so 0 or no key leaves
        // selectedWorld null and the world list is used.
        int worldNumber = PlayerPrefs.GetInt(Config.SELECT_WORLD, -1);
        if (worldNumber > 0) {
            selectedWorld = WorldManager.GetInstance().worlds.GetWorld(worldNumber);
        }
    }


    public void ShowWorlds(bool animate) {
        uiWorlds.Clear();
        // Collects the children of the worlds content anew on each call. Every child is expected
        // to carry a UIWorld, whose animator behaviours are rebound to it before its show trigger
        // fires.
        for (int i = 0; i < this.scrollbarWorldsContent.transform.childCount; i++)
        {
            Transform child = scrollbarWorldsContent.transform.GetChild(i);

            UIWorld uIWorld = child.GetComponent<UIWorld>();
            uIWorld.RefreshStatsMachines();
            uiWorlds.Add(uIWorld);
        }

        foreach (UIWorld uIWorld in uiWorlds)
        {
            uIWorld.animateShow(animate);
        }
    }

    private void HideWorlds(bool animate)
    {
        foreach (UIWorld uIWorld in uiWorlds)
        {
            uIWorld.animateHide(animate);
        }
    }

    public void ShowLevels()
    {

        // Detroy all level from hierarchy
        uiLevels.Clear();
        // Removes only children carrying a UILevel and leaves other content. Destroy takes effect
        // at the end of the frame, so childCount stays the same during this loop.
        for (int i = 0; i < this.scrollbarLevelsContent.transform.childCount; i++)
        {
            Transform child = scrollbarLevelsContent.transform.GetChild(i);

            UILevel uILevel = child.GetComponent<UILevel>();
            if(uILevel != null)
            {
                Destroy(child.gameObject);
            }
        }


        float startX = 0f;
        float startY = 0f;
        int maxItemCurrentLine = MAX_COLUMN;

        // Instance item "level"
        for (int i = 0; i < selectedWorld.levels.Count; i++)
        {

            GameObject item = Instantiate(prefabUILevel, scrollbarLevelsContent.transform);
            RectTransform rectTransform = item.GetComponent<RectTransform>();

            // This is the item's position in its row. The first item of a row picks the row width
            // and vertical band; with 7 levels, i = 5 leaves 2 items, so the second row holds 2.
            int itemOnCurrentlLine = i % MAX_COLUMN;
            if (itemOnCurrentlLine == 0)
            {
                int numberItemLeft = selectedWorld.levels.Count - i;
                if(numberItemLeft < MAX_COLUMN)
                {
                    maxItemCurrentLine = numberItemLeft;
                }
                else
                {
                    maxItemCurrentLine = MAX_COLUMN;
                }

                
                // Up to five levels form one row centred vertically, from 0.5 − 0.1402 ≈ 0.3598 to
                // 0.6402. With more levels, the first row spans 0.55 to 0.8303, and rows after it
                // use 0.1697 to 0.45.
                if(selectedWorld.levels.Count <= MAX_COLUMN)
                {
                    startY = -HEIGHT/2 + 0.5f;
                }
                else if(i == 0)
                {
                    startY = MARGIN_HEIGHT + 0.5f;
                }
                else
                {
                    startY = -HEIGHT - MARGIN_HEIGHT + 0.5f;
                }
            }
            // Centres each row horizontally. A full row is 0.8357 wide and starts at 0.0822, so
            // its second item starts at 0.0822 + 0.1771 = 0.2593; a 2-item row is 0.3043 wide and
            // starts at 0.3479.
            float widthAllItem = maxItemCurrentLine * WIDTH + (maxItemCurrentLine - 1) * MARGIN_WIDTH;
            float startXFirst = (1f - widthAllItem) / 2f; 

            startX = startXFirst + itemOnCurrentlLine * (WIDTH + MARGIN_WIDTH);
            float endX = startX + WIDTH;


            float endY = startY + HEIGHT;

            rectTransform.anchorMin = new Vector2(startX, startY);
            rectTransform.anchorMax = new Vector2(endX, endY);


            // Get UILevel Parameters
            UILevel uiLevel = item.GetComponent<UILevel>();
            // Added even when the level entry is null, so a deactivated placeholder still takes a
            // grid slot and still receives hide triggers.
            uiLevels.Add(uiLevel);
            uiLevel.canvasSelectLevel = this;

            Level level = (Level)selectedWorld.levels[i];
            if (level != null)
            {
                uiLevel.gameObject.SetActive(true);
                uiLevel.level = level;
                uiLevel.UpdateViews();
                uiLevel.animateShow(true);
            }
            else
            {
                uiLevel.gameObject.SetActive(false);
            }
        }
    }

    private void HideLevels(bool animate)
    {
        foreach (UILevel uiLevel in uiLevels)
        {
            uiLevel.animateHide(animate);
        }
    }

    /// <summary>
    /// Ignored while a world is already selected. Analytics fire only for worlds numbered above
    /// zero; the number is saved so Awake can reselect the world.
    /// </summary>
    public void OnWorldClicked(World world)
    {
        if (selectedWorld == null)
        {

            if (world != null && world.number > 0)
            {
                GAUtils.GetInstance().EventWorldClicked(world);
            }

            this.selectedWorld = world;
            PlayerPrefs.SetInt(Config.SELECT_WORLD, selectedWorld.number);
            animator.SetTrigger("showing");
        }
    }

    /// <summary>
    /// With a world selected, clears it and its saved key and replays the swap back to the world
    /// list. From the world list, it leaves through gameManager.BackToWorld.
    /// </summary>
    public void OnBackClicked()
    {
        audioManager.PlayButtonPopupSound();
        if (selectedWorld != null)
        {
            this.selectedWorld = null;
            {
                PlayerPrefs.DeleteKey(Config.SELECT_WORLD);
            }
            animator.SetTrigger("showing");
        }
        else
        {
            gameManager.BackToWorld();
        }

    }


    private void UpdateDecors(bool hideAll) {
        for (int i = 0; i < this.contentDecors.transform.childCount; i++)
        {
            Transform decor = this.contentDecors.transform.GetChild(i);
            // Activates only the decor child named "World_" plus the selected number. When hideAll
            // is true, && stops before selectedWorld is read, so selectedWorld may be null on that
            // path.
            if (!hideAll && decor.name.Equals("World_" + selectedWorld.number))
            {
                decor.gameObject.SetActive(true);
            }
            else
            {
                decor.gameObject.SetActive(false);
            }
        }
    }

    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("hide"))
        {
            // With a world selected, levels whose status is Opening play their unlock animation;
            // otherwise, Opening worlds play their can-open hint.
            if (this.selectedWorld != null)
            {
                foreach (UILevel uiLevel in this.uiLevels)
                {
                    uiLevel.AnimateOpening();
                }
            }
            else
            {
                foreach (UIWorld uiWorld in this.uiWorlds)
                {
                    uiWorld.AnimateCanOpen();
                }

            }
        }
        else if (stateInfo.IsName("hiding"))
        {
            if (this.selectedWorld != null)
            {
                // ShowWorlds(true) uses the animated show trigger, while every level item always
                // animates.
                ShowLevels();
            }
            else
            {
                ShowWorlds(true);
            }
        }
        else if (stateInfo.IsName("show"))
        {
            if (this.selectedWorld != null)
            {
                RenderSettings.skybox = Resources.Load(selectedWorld.skybox, typeof(Material)) as Material;

                scrollbarWorlds.gameObject.SetActive(false);
                scrollbarLevels.gameObject.SetActive(true);
                textTitle.gameObject.SetActive(true);
                textTitle.text = selectedWorld.name;

                UpdateDecors(false);

            }
            else
            {
                RenderSettings.skybox = Resources.Load("SkyBox/SkyBox1/skybox_1", typeof(Material)) as Material;
                scrollbarWorlds.gameObject.SetActive(true);
                scrollbarLevels.gameObject.SetActive(false);
                textTitle.gameObject.SetActive(false);
                textTitle.text = string.Empty;

                UpdateDecors(true);
            }
            // Fires "hiding" once the page layout is set; the list itself is filled when the
            // "hiding" state is entered.
            animator.SetTrigger("hiding");
        }
        else if (stateInfo.IsName("showing"))
        {
            // Hides the page being left: the worlds just after a world was chosen, the levels when
            // returning.
            if (this.selectedWorld != null)
            {
                this.HideWorlds(true);
            }
            else
            {
                this.HideLevels(true);
            }
        }
    }

    public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

}

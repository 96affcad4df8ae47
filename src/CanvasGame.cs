/*
 * Drives the in-game HUD. On Start it registers with gameManager for pause and game callbacks,
 * hides every button and counter instantly, and shows the per-level mini-star and KO counters only
 * when WorldManager has a current level. OnPause and OnGame then animate those same widgets out
 * and in, using the showScore flag fixed at Start so level-only widgets stay untouched outside a
 * level. The toggle methods play a click sound and switch gameManager between game, pause and map
 * states, and the Set methods write the counters' text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ParticlePlayground;

public class CanvasGame : BallMonoBehaviour, IOnGame, IOnPause
{
    public Button buttonCamera;
    public Button buttonPause, buttonZoom;
    public Image imageStars, imageMiniStars, imageKO;
    public TextMeshProUGUI textStars, textMiniStars, textKO;
    /// <summary>
    /// Set once in Start from whether a current level exists; OnPause and OnGame read it to decide
    /// whether to animate the level-only widgets.
    /// </summary>
    bool showScore = false;
    /// <summary>
    /// Looked up by name in Start; toggleZoomGame reads its ChangeCameraPosition component.
    /// </summary>
    GameObject camGO;

    // Use this for initialization
    void Start()
    {
        base.Start();

        camGO = GameObject.Find("CameraGame");

        gameManager.SetOnPauseListener(this);
        gameManager.SetOnGameListener(this);

        // Widgets start hidden without animation; OnGame later animates them in with Show.
        buttonZoom.GetComponent<UIButtonAnimation>().HideImmediate();
        buttonCamera.GetComponent<UIButtonAnimation>().HideImmediate();
        buttonPause.GetComponent<UIButtonAnimation>().HideImmediate();
        imageStars.GetComponent<UIScaleAnimation>().HideImmediate();
        textStars.GetComponent<UIFadeAnimation>().HideImmediate();

        imageMiniStars.GetComponent<UIScaleAnimation>().HideImmediate();
        textMiniStars.GetComponent<UIFadeAnimation>().HideImmediate();
        imageKO.GetComponent<UIScaleAnimation>().HideImmediate();
        textKO.GetComponent<UIFadeAnimation>().HideImmediate();

        // The total-stars pair is always activated, unlike the level-only counters below.
        imageStars.gameObject.SetActive(true);
        textStars.gameObject.SetActive(true);

        //On affiche la valeur de Stars dans le CanvasGame
        SetStars(WorldManager.GetInstance().worlds.GetAllStarsWin());

        WorldManager wManager = WorldManager.GetInstance();
        if(wManager.currentLevel != null)
        {
            showScore = true;
        }
        else
        {
            showScore = false;
        }
        // With a level, mini-stars start at 0 of the level's total and KO shows the life count,
        // e.g. nbLifes 3 gives "x 3"; without one, those four widgets are deactivated.
        if(showScore)
        {
            imageMiniStars.gameObject.SetActive(true);
            textMiniStars.gameObject.SetActive(true);
            imageKO.gameObject.SetActive(true);
            textKO.gameObject.SetActive(true);

            if (wManager.currentLevel != null)
            {
                SetKo(wManager.currentLevel.nbLifes);
            }

            SetMiniStars(0);
        }
        else
        {
            imageMiniStars.gameObject.SetActive(false);
            textMiniStars.gameObject.SetActive(false);
            imageKO.gameObject.SetActive(false);
            textKO.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// From the game state it opens the pause popup; from pause it returns to game; in any other
    /// state it only plays the sound.
    /// </summary>
    public void togglePauseGame()
    {
        audioManager.PlayButtonPopupSound();
        
        if (gameManager.IsGame())
        {
            gameManager.CreatePopupPause();
        }
        else if (gameManager.IsPause())
        {
            gameManager.Game();
        }
    }

    /// <summary>
    /// From game it switches to the map view; from map it goes to the pre-game state and calls
    /// CreatePopupGoIfNeeded with 1.5f.
    /// </summary>
    public void toggleMapGame()
    {
        audioManager.PlayButtonPopupSound();
        
        if (gameManager.IsGame())
        {
            gameManager.Map();
        }
        else if (gameManager.IsMap())
        {
            gameManager.PreGame();
            gameManager.CreatePopupGoIfNeeded(1.5f);
        }

    }

    /// <summary>
    /// Each press advances the zoom of the ChangeCameraPosition on the CameraGame object found in
    /// Start.
    /// </summary>
    public void toggleZoomGame()
    {
        audioManager.PlayButtonPopupSound();
        
        camGO.GetComponent<ChangeCameraPosition>().NextZoom();
    }

    /// <summary>
    /// Animates out the buttons and total stars, plus the level-only counters when showScore is
    /// set.
    /// </summary>
    public void OnPause()
    {
        buttonCamera.GetComponent<UIButtonAnimation>().Hide();
        buttonPause.GetComponent<UIButtonAnimation>().Hide();
        buttonZoom.GetComponent<UIButtonAnimation>().Hide();
        imageStars.GetComponent<UIScaleAnimation>().Hide();
        textStars.GetComponent<UIFadeAnimation>().Hide();
        if(showScore)
        {
            imageMiniStars.GetComponent<UIScaleAnimation>().Hide();
            textMiniStars.GetComponent<UIFadeAnimation>().Hide();
            imageKO.GetComponent<UIScaleAnimation>().Hide();
            textKO.GetComponent<UIFadeAnimation>().Hide();
        }
    }

    /// <summary>
    /// Mirror of OnPause, animating the same widgets back in.
    /// </summary>
    public void OnGame()
    {
        buttonCamera.GetComponent<UIButtonAnimation>().Show();
        buttonPause.GetComponent<UIButtonAnimation>().Show();
        buttonZoom.GetComponent<UIButtonAnimation>().Show();
        imageStars.GetComponent<UIScaleAnimation>().Show();
        textStars.GetComponent<UIFadeAnimation>().Show();
        if (showScore)
        {
            imageMiniStars.GetComponent<UIScaleAnimation>().Show();
            textMiniStars.GetComponent<UIFadeAnimation>().Show();
            imageKO.GetComponent<UIScaleAnimation>().Show();
            textKO.GetComponent<UIFadeAnimation>().Show();
        }
    }

    /// <summary>
    /// Appending string.Empty turns the number into text, e.g. 12 becomes "12".
    /// </summary>
    public void SetStars(int count)
    {
        textStars.text = count + string.Empty;
    }

    public void SetKo(int count)
    {
        textKO.text = "x " + count;
    }

    /// <summary>
    /// Shows count over the level's mini-star total, e.g. 2 of 5 gives "2/5"; without a current
    /// level the text is left unchanged.
    /// </summary>
    public void SetMiniStars(int count)
    {
        WorldManager wManager = WorldManager.GetInstance();
        if(wManager.currentLevel != null)
        {
            textMiniStars.text = count + "/" + wManager.currentLevel.nbMiniStars;
        }
    }

}

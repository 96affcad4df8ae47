using UnityEngine;

/// <summary>
/// Popup demarage du jeux.
/// </summary>
public class PopupStartGame : BallMonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public void StartGame()
    {
        gameManager.CreatePopupLoading();
        gameManager.GetPopupLoading().delegateOnFinish = delegate()
        {
            LoadWorldMenu();
        };
        audioManager.PlayButtonPopupSound();
    }

    void LoadWorldMenu()
    {
        Application.LoadLevel("world_1");
    }
}

/*
 * Title-screen start: the particle cloud emits with no turbulence, and a click whose raycast hits
 * the collider named StartGameParticles sets isStartGameClicked, stops emission, plays the button
 * sound after 0.15 s and opens the loading popup after 4 s. After the click, turbulence rises each
 * frame up to turbulenceMaxStrength. When loading finishes, the select_level scene is loaded.
 */
using UnityEngine;
using System.Collections;

public class StartGame : BallMonoBehaviour
{
    //SCRIPT POUR LE DEBUT DU JEU 
    RaycastHit hit;
    public float waitBeforeStopEmission;
    ParticlePlayground.PlaygroundParticlesC particles;
    /// <summary>
    /// Public so StartGameRobotAnimation can watch it; once true, clicks are no longer tested.
    /// </summary>
    public bool isStartGameClicked = false;
    
    public float waitBeforeTurbulence = 3;
    public float waitWhenDone = 4;
    public float turbulenceIncreaseSpeed = 2;
    public float turbulenceMaxStrength = 4;

    // Use this for initialization
    IEnumerator Start()
    {
        base.Start();
        if (particles == null)
        {
            particles = GetComponent<ParticlePlayground.PlaygroundParticlesC>();       
        }   
        
        particles.emit = true;
        particles.turbulenceStrength = 0f;      
        
        yield return new WaitForSeconds(waitBeforeTurbulence);
    }
    
    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (!isStartGameClicked)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.name == "StartGameParticles")
                    {
                        isStartGameClicked = true;
                        particles.emit = false;
                        Invoke("PlayStartGameButton", 0.15f);            
                        Invoke("ShowLoading", 4);
                    }
                }
            }
        }

        if (isStartGameClicked && particles.turbulenceStrength < turbulenceMaxStrength)
        {            
            // With the defaults of 2 per second and a cap of 4, turbulence reaches its cap in
            // about two seconds.
            particles.turbulenceStrength += turbulenceIncreaseSpeed * Time.deltaTime;
        }
    }

    void ShowLoading()
    {
        gameManager.CreatePopupLoading();
        gameManager.GetPopupLoading().delegateOnFinish = delegate {
           Application.LoadLevel("select_level");
        };
    }

    void PlayStartGameButton()
    {
        audioManager.PlayStartGameButtonSound();
    }
}

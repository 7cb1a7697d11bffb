/*
 * Shows and hides a pause panel and keeps gameplay state, time scale, a sound and ads in step with
 * it. Escape or a UI call runs Pause, which toggles the panel and then branches on its new
 * visibility. ForcePause only ever shows the panel. Quit hides it and sends the game back to the
 * menu.
 */
using UnityEngine;

public class PauseLogic : MonoBehaviour
{

    public GameObject pausepanel;

    private void Start()
    {
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Pause();
    }

    public void Pause()
    {
        pausepanel.gameObject.SetActive(!pausepanel.gameObject.activeSelf);

        if(pausepanel.gameObject.activeSelf)
        {
            GlobalData.GamePlay.State = GamePlayState.Pause;
            // Flips Time.timeScale between 0 and 1 rather than setting it, so time stops here only
            // when it was 1 beforehand.
            Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
            GlobalData.MySoundLogic.Nebula.Pause();
            Interop.EnableAds();
        }
        else
        {
            GlobalData.GamePlay.State = GamePlayState.Play;
            Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
            Interop.DisableAds();
        }
    }

    public void ForcePause()
    {
        pausepanel.gameObject.SetActive(true);

        GlobalData.GamePlay.State = GamePlayState.Pause;
        Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
        GlobalData.MySoundLogic.Nebula.Pause();
        Interop.EnableAds();
        
    }

    public void Quit()
    {
        pausepanel.gameObject.SetActive(false); 

        GlobalData.GamePlay.State = GamePlayState.Play;
        Time.timeScale = (Time.timeScale == 0 ? 1 : 0);

        GlobalData.Game.State = GameState.Menu;
    }
    
 }

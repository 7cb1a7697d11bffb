/*
 * Runs the main menu. Activate resets to the start panel, hides gameplay and game over and plays
 * the menu music, while Update shows either the start panel or the about panel from one flag.
 * Escape closes the about panel first and quits the application only from the start panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuLogic : MonoBehaviour {
    public Canvas UI;
    public GameObject StartPanel;
    public GameObject AboutPanel;
    private bool showAbout;

	// Use this for initialization
	void Awake () {
		GlobalData.Menu = this;
	}

    // Update is called once per frame
    void Update() {
        // The panels are re-synced every frame, so the button handlers only need to change
        // showAbout.
        StartPanel.gameObject.SetActive(!showAbout);
        AboutPanel.gameObject.SetActive(showAbout);

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (showAbout) {
                showAbout = false;
            }
            else {
                Application.Quit();
            }            
        }
    }

    //Event
    public void StartGame() {
        GlobalData.Game.State = GameState.Gameplay;
    }

    public void AboutButtonPress() {
        showAbout = true;        
    }

    public void RateButtonPress() {
        Interop.RateApp();
    }

    //Control
    public void Activate() {        
        showAbout = false;
        GlobalData.GamePlay.Deactivate();
		GlobalData.GameOver.Deactivate();

        gameObject.SetActive(true);
        UI.gameObject.SetActive(true);

        GlobalData.MyMusicLogic.MenuMusic.Play();
    }

    public void Deactivate() {
        GlobalData.MyMusicLogic.MenuMusic.Stop();

        UI.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}

/*
 * Runs the game-over screen. Awake registers it in GlobalData, and Activate hides the menu and
 * gameplay screens, fills the result texts from GlobalData.MyScore, stores a beaten highscore and
 * starts the music. Deactivate stops the music and hides the screen, and the buttons and Escape
 * only set GlobalData.Game.State.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverLogic : MonoBehaviour {
		public Canvas UI;
		public Text SectorText;
        public Text StarCountText;
        public Text TimeCountText;
        public Text StarBonusText;
        public Text TimeBonusText;
        public Text PointsText;
        public Text PointsShadow;
        public GameObject NewRecord;
        public Text RecordText;

		// Use this for initialization
		void Awake () {
            GlobalData.GameOver = this;
		}
		
		// Update is called once per frame
		void Update () {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                GlobalData.Game.State = GameState.Menu;
            }
		}

		//Event
		public void Exit () {
			GlobalData.Game.State = GameState.Menu;
		}
		
		public void NewGame () {
			GlobalData.Game.State = GameState.Gameplay;
		}

		//Control
		public void Activate() {
			GlobalData.Menu.Deactivate();
			GlobalData.GamePlay.Deactivate();
			
			gameObject.SetActive(true);
			UI.gameObject.SetActive(true);

			SectorText.text = "LEVEL " + GlobalData.MyScore.Sector.ToString();
			StarCountText.text = GlobalData.MyScore.Star.ToString();
			// The int cast truncates the float values, so 59.9 seconds shows as 59.
			TimeCountText.text = ((int)GlobalData.MyScore.Time).ToString();
			StarBonusText.text = ((int)GlobalData.MyScore.StarBonus).ToString();
			TimeBonusText.text = ((int)GlobalData.MyScore.TimeBonus).ToString();
			int points = (int) GlobalData.MyScore.Points;
			PointsText.text = points.ToString();
			PointsShadow.text = points.ToString();
            
            // Only a strictly higher score counts as a record; the Highscore setter persists it,
            // and RecordText then shows either the new record or the kept one.
            if (points > GlobalData.MySettings.Highscore) {
                NewRecord.SetActive(true);
                GlobalData.MySettings.Highscore = points;
            }
            else {
                NewRecord.SetActive(false);
            }
            RecordText.text = GlobalData.MySettings.Highscore.ToString();

            GlobalData.MyMusicLogic.GameOverMusic.Play();
		}
		
		public void Deactivate() {
            GlobalData.MyMusicLogic.GameOverMusic.Stop();
			
			UI.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
}

/*
 * Runs a level cycle through GameManager.ActiveLevel. Start looks up the player, the death
 * particle and the camera by object name and builds the first sector. SetWin raises LevelNr and
 * Restart rebuilds the scene objects, while SetFail resets the counters and switches the game to
 * GameOver, and StarCollect keeps its own star count and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
	public GameObject[] EasyModule;
	public GameObject StartPortal;
	public SectorLogic Sector;
	
	public LevelState State;
	
	public int LevelNr = 1;
	public CharacterState Player;

	public int StarCount = 0;
	public Text StarCountText;

	DeathParticle deathPart;
	FollowPlayer gameplayCamera;

	// Use this for initialization
	void Start () {
		GameManager.ActiveLevel = this;
		
		State = LevelState.Play;
		
		// These objects must exist in the scene; otherwise GetComponent is called on null and
		// Start throws.
		Player = GameObject.Find("CharacterPlayer").GetComponent<CharacterState>();
		deathPart = GameObject.Find("DeathParticle").GetComponent<DeathParticle>();
		gameplayCamera = GameObject.Find("CameraMainGamePlay").GetComponent<FollowPlayer>();
		
		CreateSector();
		
		StarCountText.text = StarCount.ToString();
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void Restart () {
		Player.Reset();
		deathPart.Reset();
		
		StarCountText.text = StarCount.ToString();
		
		foreach (var line in GameObject.FindGameObjectsWithTag("DefLine")) {
			Destroy(line.gameObject);
		}
		foreach (var rock in GameObject.FindGameObjectsWithTag("Rock")) {
			Destroy(rock.gameObject);
		}
		foreach (var part in GameObject.FindGameObjectsWithTag("OnceParticle")) {
			Destroy(part.gameObject);
		}
		
		gameplayCamera.Reset();
		CreateSector();
		// The start portal uses the same spot as in GameplayLogic.StartLevel.
		Instantiate(StartPortal, new Vector3(1, 18, 0), Quaternion.identity);
	}
	
	void DestroySector() {
		Sector.Destroy();
	}
	
	void CreateSector() {
		Sector.NextSector(LevelNr);
	}

	public void SetFail() {
		LevelNr = 1;
		StarCount = 0;
		GlobalData.Game.State = GameState.GameOver;
	}
	
	public void SetWin() {
		LevelNr++;
		Restart();
	}
	
	public void StarCollect() {
		StarCount++;
		StarCountText.text = StarCount.ToString();
	}
}

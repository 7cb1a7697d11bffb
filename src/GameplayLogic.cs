/*
 * Controls a run of play. Activate turns off ads and the other screens and starts a new game with
 * a fresh Score. StartLevel clears leftover lines, rocks and one-shot particles and builds the
 * sector for the current Level, and NextLevel banks the score before building the next one. Die
 * switches State to Dead once and spawns the death particle, after which Dead tears down the
 * sector and hands over to game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayLogic : MonoBehaviour {
    public Canvas UI;
    public int Level = 1;

    public GamePlayState State;
    public SectorLogic Sector;
    public DeathParticle DeathPart;
    public GameObject StartPortal;

    public CharacterState Player;
    public FollowPlayer GamePlayCamera;

    public SectorHudLogic SectorHud;
    public Text StarCountHud;
    public Text TimeHud;
    public PauseLogic Pause;

    public RockSpawn Rock;
    public SkyLogic Sky;

    public GameObject DieParticle;
    public GameObject SpawnedDieParticle;

	// Use this for initialization
	void Awake () {
        GlobalData.GamePlay = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (State == GamePlayState.Play) {
            // Total time and the per-sector countdown advance only in Play, so they freeze during
            // pause and death.
            GlobalData.MyScore.Update(Time.deltaTime);
            TimeHud.text = ((int)GlobalData.MyScore.Time).ToString(); 
        }
	}

	private void NewGame() {
        State = GamePlayState.Play;
        Player.gameObject.SetActive(true);
        Level = 1;
        // A new Score starts at Sector 1 with a 60 second countdown.
        GlobalData.MyScore = new Score();
        StarCountHud.text = "0";
        TimeHud.text = "0";
        StartLevel();
	}

    private void StartLevel() {
        Sky.ChangeSky();
        
        Player.Reset();
        DeathPart.Reset();
        GamePlayCamera.Reset();
        Rock.Reset();
        
		// Objects left from the previous attempt are found by tag and removed before the new
		// sector is built.
		foreach (var line in GameObject.FindGameObjectsWithTag("DefLine")) {
			Destroy(line.gameObject);
		}

        foreach (var rock in GameObject.FindGameObjectsWithTag("Rock")) {
            Destroy(rock.gameObject);
        }

        foreach (var part in GameObject.FindGameObjectsWithTag("OnceParticle")) {
            Destroy(part.gameObject);
        }

        Sector.NextSector(Level);
        SectorHud.Show(Level);
        Instantiate(StartPortal, new Vector3(1, 18, 0), Quaternion.identity);

        GlobalData.MySoundLogic.Sector.Play();
    }

    public void NextLevel() {
        Level++;
        GlobalData.MyScore.NextLevel();
        StartLevel();
    }

    public void Die() {
        // This guard means repeated death triggers, such as KillPlayer contacts or MoveLogic's
        // jump timeout, play the sound and spawn the particle only once.
        if (State != GamePlayState.Dead) {
            GlobalData.MySoundLogic.Die.Play();

            State = GamePlayState.Dead;
            Player.gameObject.SetActive(false);
            if (SpawnedDieParticle != null) {
                Destroy(SpawnedDieParticle);
                SpawnedDieParticle = null;
            }
            // The particle appears at x 2, one unit above the player; a player at y 5, z 10 gives
            // (2, 6, 10).
            SpawnedDieParticle = (GameObject) Instantiate(DieParticle, new Vector3(2, Player.transform.position.y + 1, Player.transform.position.z), Quaternion.identity);
        }
    }

    public void Dead() {
        Sector.Destroy();
        GlobalData.Game.State = GameState.GameOver;
    }

    public void Collect() {
        GlobalData.MyScore.StarCollect();
        
        StarCountHud.text = GlobalData.MyScore.Star.ToString();
    }

    //control
    public void Activate() {
        Interop.DisableAds();
		GlobalData.Menu.Deactivate();
		GlobalData.GameOver.Deactivate();
		gameObject.SetActive(true);
		UI.gameObject.SetActive(true);

        NewGame();
    }

    public void Deactivate() {
        if (SpawnedDieParticle != null) {
            Destroy(SpawnedDieParticle);
            SpawnedDieParticle = null;
        }

        GlobalData.MySoundLogic.Nebula.Stop();
        GlobalData.MySoundLogic.Sector.Stop();

		UI.gameObject.SetActive(false);
		gameObject.SetActive(false);
        Interop.EnableAds();
	}
}

/*
 * Shares state through static fields. Each screen, sound and music component stores itself here
 * from Awake so that other scripts can reach it, and MyScore holds the current run. MySettings
 * loads persisted options from PlayerPrefs on first access and writes changes back, and Score
 * turns play time and stars into points.
 */
using UnityEngine;

public class GlobalData {
    public static GameLogic Game;
    public static GameplayLogic GamePlay;
    public static MenuLogic Menu;
    public static GameOverLogic GameOver;
    public static SoundLogic MySoundLogic;
    public static MusicLogic MyMusicLogic;
    public static Score MyScore;
    /// <summary>
    /// This extra music switch is checked by MusicEffect.Play alongside SoundOn.
    /// </summary>
    public static bool MusicOn = true;
    
    private static bool backgroundMusicCheck;
	//Settings
	private static bool _musicOn;
	
	public static Settings MySettings {
		get {
			if (_mySettings == null) {
				_mySettings = new Settings();
			}
			return _mySettings;
		}
	}
	private static Settings _mySettings;
}

public class Settings {	
	private bool _soundOn;
	private bool _jumpPreview;
    private int _highscore;
    
    public bool SoundOn {
		get {
			return _soundOn;
		}
		set {
			if (value != _soundOn) {
				_soundOn = value;
				
				if (_soundOn) {
					// The value is stored inverted, 0 for on and 1 for off, so a missing key,
					// which GetInt reads as 0, means sound on.
					PlayerPrefs.SetInt("SoundOn", 0);
                }
				else {
					PlayerPrefs.SetInt("SoundOn", 1);
				}
			}
		}
	}
	
	public bool JumpPreview {
		get {
			return _jumpPreview;
		}
		set {
			if (value != _jumpPreview) {
				_jumpPreview = value;
				
				if (_jumpPreview) {
					PlayerPrefs.SetInt("JumpPreview", 1);
                }
				else {
					PlayerPrefs.SetInt("JumpPreview", 0);
				}
			}
		}
	}
    
    public int Highscore {
		get {
			return _highscore;
		}
		set {
			if (value != _highscore) {
				_highscore = value;
                PlayerPrefs.SetInt("Highscore", _highscore);
			}
		}
	}
    
    public Settings() {
		if (PlayerPrefs.GetInt("SoundOn") == 0) {
			_soundOn = true;
		}
		else {
			_soundOn = false;
		}
		
		if (PlayerPrefs.GetInt("JumpPreview") == 0) {
			_jumpPreview = false;
		}
		else {
			_jumpPreview = true;
        }

        // This assignment goes through the setter, so a stored nonzero highscore is written back
        // once on load.
        Highscore = PlayerPrefs.GetInt("Highscore");
	}
}

public class Score {
    private float starBonusTime;
    private float starBonusMultiply;

    public int Sector { get; set; }
    public float Time { get; set; }
    public float TimeLevel { get; set; }
    public float TimeBonus { get; set; }
    public int Star { get; set; }
    public float StarBonus { get; set; }
    public float LevelBonus { get; set; }
    
    public float Points {
        get {
            // For example, 2 stars, an 18.75 streak bonus, one cleared sector worth 500 and a 300
            // time bonus give 150 + 18.75 + 500 + 300 = 968.75.
            return TimeBonus + (Star * 75f) + StarBonus + LevelBonus;
        }
    }

    public void NextLevel() {
        Sector++;
        // Each unused countdown second is worth 15 points, and TimeLevel keeps falling below 0, so
        // a sector finished after 70 seconds adds -150.
        TimeBonus += TimeLevel * 15f;
        LevelBonus += 500f;
        TimeLevel = 60f;
    }

    public void StarCollect() {
        Star++;

        // In a streak the first star gives no bonus, and each star within 2.5 s of the previous
        // one adds 18.75, 37.5, 56.25 and then 75 for every further star.
        if (starBonusMultiply > 0) {
            StarBonus += starBonusMultiply * 75f;
        }

        if (starBonusMultiply < 1) {
            starBonusMultiply += 0.25f;
        }

        starBonusTime = 2.5f;        
    }

    public void Update(float deltaTime) {
        starBonusTime -= deltaTime;

        if (starBonusTime <= 0) {
            starBonusMultiply = 0f;   
        }

        TimeLevel -= deltaTime;
        Time += deltaTime;
    }

    public Score() {
        TimeLevel = 60f;
        Sector = 1;
    }
}

/*
 * Registers the menu music and the game-over music in GlobalData on Awake.
 */
using UnityEngine;

public class MusicLogic : MonoBehaviour {
    public MusicEffect MenuMusic;
    public MusicEffect GameOverMusic;

	// Use this for initialization
	void Awake () {
        GlobalData.MyMusicLogic = this;
	}
}

/*
 * Collects the game's sound effects and registers itself in GlobalData on Awake so any script can
 * play them.
 */
using UnityEngine;

public class SoundLogic : MonoBehaviour {
    public SoundEffect Coin;
    public SoundEffect Nebula;
    public SoundEffect Jump;
    public SoundEffect Landing;
    public SoundEffect Line;
    public SoundEffect Column;
    public SoundEffect Mine;
    public SoundEffect RockWarning;
    public SoundEffect Button;
    public SoundEffect Die;
    public SoundEffect Explosion;
    public SoundEffect Warp;
    public SoundEffect Sector;

	void Awake() {
		GlobalData.MySoundLogic = this;
	}

    //### Control
    public void SoundToggle() {
		// Flipping the setting persists it, but sounds already playing continue; only later Play
		// calls are gated.
		GlobalData.MySettings.SoundOn = !GlobalData.MySettings.SoundOn;
    }
}

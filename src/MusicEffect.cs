/*
 * Wraps an optional AudioSource for music: Play starts it only if music and sound are both on and
 * it is idle, so repeated calls never restart it.
 */
using UnityEngine;

public class MusicEffect : MonoBehaviour {
    AudioSource music;
    
    void Awake() {
        music = GetComponent<AudioSource>();
    }

    public void Play() {
        if (music != null && GlobalData.MusicOn && GlobalData.MySettings.SoundOn && !music.isPlaying) {
            music.Play();
        }
    }
    
    public void Pause() {
        if (music != null && music.isPlaying) {
            music.Pause();
        }
    }
    
    public void Stop() {
        if (music != null && music.isPlaying) {
            music.Stop();
        }
    }
}

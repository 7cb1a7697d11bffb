/*
 * Wraps an optional AudioSource for effects that is gated only by the sound setting: Play restarts
 * a clip that is already playing, while PlayOnce leaves it running.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {
    AudioSource sound;

    void Awake() {
        sound = GetComponent<AudioSource>();
    }

    public void Play() {
        if (sound != null && GlobalData.MySettings.SoundOn) {
            sound.Play();
        }
    }

    public void PlayOnce() {
        if (sound != null && GlobalData.MySettings.SoundOn) {
            if (!sound.isPlaying) {
                sound.Play();
            }
        }
    }
    
    /// <summary>
    /// Pause and Stop ignore the setting, so sounds can still be silenced after it is turned off.
    /// </summary>
    public void Pause() {
        if (sound != null && sound.isPlaying) {
            sound.Pause();
        }
    }
    
    public void Stop() {
        if (sound != null && sound.isPlaying) {
            sound.Stop();
        }
    }
}

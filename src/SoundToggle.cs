/*
 * On start, sets the attached UI toggle to the stored sound setting and writes that value back.
 */
using UnityEngine;

public class SoundToggle : MonoBehaviour {

    private UnityEngine.UI.Toggle toggle;
    // Use this for initialization
    void Start () {
        toggle = GetComponent<UnityEngine.UI.Toggle>();
        bool b = GlobalData.MySettings.SoundOn;
        toggle.isOn = b;
        GlobalData.MySettings.SoundOn = b;
    }
}

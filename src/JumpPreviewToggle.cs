/*
 * On start, sets the attached UI toggle to the stored jump-preview setting and writes that value
 * back.
 */
using UnityEngine;

public class JumpPreviewToggle : MonoBehaviour {

    private UnityEngine.UI.Toggle toggle;
    // Use this for initialization
    void Start()
    {
        toggle = GetComponent<UnityEngine.UI.Toggle>();
        bool b = GlobalData.MySettings.JumpPreview;
        toggle.isOn = b;
        GlobalData.MySettings.JumpPreview = b;
    }
}

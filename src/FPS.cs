/*
 * Shows a frames-per-second readout along the bottom of the screen. Update smooths the frame time,
 * then averages the resulting rate over half-second windows before it replaces the text that OnGUI
 * draws.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private string text = string.Empty;
    private float deltaTime;
    private int fontsize;
    private Rect guirect;
    private int measurecount;
    private float measuresum;
    private float measuretime;

    void Start()
    {
        // Font height is 2/75 of the screen height in integer math, so 800 pixels gives 21.
        fontsize = Screen.height * 2 / 75;
        guirect = new Rect(0, Screen.height - fontsize, Screen.width, fontsize);
    }

    void Update()
    {
        // Moving average that shifts the smoothed frame time 10% toward the latest frame each
        // frame.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        measuresum += 1.0f / deltaTime;
        measurecount++;
        measuretime += Time.deltaTime;
        if (measuretime >= 0.5f)
        {
            float fps = measuresum / measurecount;
            measurecount = 0;
            measuresum = 0;
            measuretime = 0;
            text = string.Format("({0:0.} FPS)", fps);
        }
    }

    void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = this.fontsize;
        style.normal.textColor = Color.white;
        GUI.Label(guirect, text, style);
    }
}

/*
 * Shows the sector label and number when Show is called, and hides both once ShowTime seconds have
 * passed while visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class SectorHudLogic : MonoBehaviour {
    
    public Text SectorText;
    public Text SectorNumber;
    
    private float time = 0;

    public float ShowTime;

	// Update is called once per frame
	void Update () {
        if (SectorNumber.enabled || SectorText.enabled)
        {
            time += Time.deltaTime;
            if (time >= ShowTime)
            {
                SectorNumber.enabled = false;
                SectorText.enabled = false;
            }
        }
	}

    public void Show(int level)
    {
        SectorNumber.text = level.ToString();
        SectorNumber.enabled = true;
        SectorText.enabled = true;
        // Restarting the timer gives each new sector the full ShowTime, even if the text was
        // already showing.
        time = 0;
    }

}

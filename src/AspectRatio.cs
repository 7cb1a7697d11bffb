/*
 * Keeps every camera in Cameras at the Width:Height ratio by letterboxing or pillarboxing its
 * viewport. Start sizes the viewports and records the screen size. Update re-runs AdjustViewPort
 * only when the window size changes.
 */
using UnityEngine;

public class AspectRatio : MonoBehaviour 
{
	public Camera[] Cameras;
    public float Width;
    public float Height;
	
	int activeScreenWidth;
	int activeScreenHeight;
	
	void Start () 
	{
		activeScreenWidth = Screen.width;
		activeScreenHeight = Screen.height;
		AdjustViewPort();
	}
	void Update () {
		if (activeScreenWidth != Screen.width || activeScreenHeight != Screen.height)
		{
			AdjustViewPort();
			activeScreenWidth = Screen.width;
			activeScreenHeight = Screen.height;
		}
	}

	private void AdjustViewPort()
	{
		float targetAspect = Width / Height;
		
		float windowAspect = (float)Screen.width / (float)Screen.height;
		
		// Example: a 480:800 target (0.6) on a 600x800 window (0.75) gives 1.25, so the else
		// branch sets width 0.8 and x 0.1. Below 1, bars go top and bottom instead.
		float scaleheight = windowAspect / targetAspect;
		
		for(int i = 0; i < Cameras.Length; i++)
		{
			if (scaleheight < 1.0f)
			{
				Rect rect = Cameras[i].rect;
				
				rect.width = 1.0f;
				rect.height = scaleheight;
				rect.x = 0;
				rect.y = (1.0f - scaleheight) / 2.0f;
				
				Cameras[i].rect = rect;
			}
			else
			{
				float scalewidth = 1.0f / scaleheight;
				
				Rect rect = Cameras[i].rect;
				
				rect.width = scalewidth;
				rect.height = 1.0f;
				rect.x = (1.0f - scalewidth) / 2.0f;
				rect.y = 0;
				
				Cameras[i].rect = rect;
			}
		}
	}
}

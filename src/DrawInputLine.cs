/*
 * After this camera renders, asks the UserInput object found by name to draw its input line inside
 * the camera's pixel rectangle.
 */
using UnityEngine;

public class DrawInputLine : MonoBehaviour 
{
    UserInput input;

    void Start()
    {
        input = GameObject.Find("UserInput").GetComponent<UserInput>();
    }
    void OnPostRender()
    {
        input.DrawInputLine(camera.pixelRect);
    }
}

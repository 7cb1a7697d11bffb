/*
 * Turns button input into actions during play. A press inside the main camera's viewport starts a
 * preview line. Releasing more than 1 world unit from the start spawns a line through
 * DefDrawLogic, while a shorter drag places a step stone through StepLogic. DrawInputLine draws
 * the preview in pixel space with GL, and after a pause all input is ignored until the button is
 * released.
 */
using UnityEngine;
using ContinuousLine;

public class UserInput : MonoBehaviour {
    /// <summary>
    /// This sets the inspector slider range for the preview width.
    /// </summary>
    [Range(-1, 20)]
    public int lineSize = 5;
    public Color lineColor = Color.black;

    DefDrawLogic defdraw;
    StepLogic step;

    Vector3 startPosition;
    Vector2 mouseStartPosition;

    Line currLine;
    Material lineMaterial;
    
    bool fromPause = false;
	// Use this for initialization
	void Start () {
		GameObject other = GameObject.Find("Logic");
        defdraw = other.GetComponentInChildren<DefDrawLogic>();
        step = GameObject.Find("CharacterPlayer").GetComponent<StepLogic>();
	}
	
	// Update is called once per frame
	void Update () {
        if (GlobalData.GamePlay.State == GamePlayState.Pause) {
            // The flag is set while paused and cleared only by a release in Play, so the tap that
            // resumed the game neither draws nor jumps.
            fromPause = true;
        }
        
        if (GlobalData.GamePlay.State == GamePlayState.Play && !fromPause) {
            //Mouse inside Viewport
            bool inside = MouseInsideViewPort();

            // Branch order matters: GetButton is also true on the press frame, so the press case
            // has to come first.
            if (Input.GetButtonDown("Fire1") && inside) {
                currLine = new Line(lineColor, lineSize, Input.mousePosition);
                mouseStartPosition = Input.mousePosition;
            }
            else if (Input.GetButton("Fire1") && inside) {
                // A drag that starts outside the viewport and then enters it gets its line here,
                // anchored at the entry point.
                if(currLine == null) {
                    currLine = new Line(lineColor, lineSize, Input.mousePosition);
                    mouseStartPosition = Input.mousePosition;
                }
                
                currLine.ClearPoints();
                currLine.AddPoint(mouseStartPosition);
                currLine.AddPoint(Input.mousePosition);
            }
            else if (Input.GetButton("Fire1") && !inside  && currLine != null) {
                startPosition = MouseToWorldPosition(mouseStartPosition);
                // Leaving the viewport mid-drag commits the line if it spans more than 1 world
                // unit, and then drops it either way.
                if (Vector3.Distance(startPosition, MouseToWorldPosition(Input.mousePosition)) > 1.0f) {
                    defdraw.SpawnDefLine(startPosition, MouseToWorldPosition(Input.mousePosition));
                }
                
                currLine = null;
            }
            else if (Input.GetButtonUp("Fire1")) {                
                if (inside) {
                    startPosition = MouseToWorldPosition(mouseStartPosition);
                    if (Vector3.Distance(startPosition, MouseToWorldPosition(Input.mousePosition)) > 1.0f &&
                        currLine != null) {
                        defdraw.SpawnDefLine(startPosition, MouseToWorldPosition(Input.mousePosition));
                    }
                    else {
                        // A shorter drag, or a release without a preview line, places a step stone
                        // at the press point.
                        step.SpawnStepStone(startPosition);
                    }
                }
                currLine = null;
            }
        }
        
        if (GlobalData.GamePlay.State == GamePlayState.Play && fromPause) {
            if (Input.GetButtonUp("Fire1")) {
                fromPause = false;
            }
        }
	}

    Vector3 MouseToWorldPosition(Vector3 mouse) {
        // The point is placed at depth 17 from the camera, then x is flattened to 0 to put it on
        // the play plane.
        mouse.z = 17;
        Vector3 pos = Camera.main.ScreenToWorldPoint(mouse);
        pos.x = 0;
        return pos;
    }
    
    bool MouseInsideViewPort() { 
        Rect pixRect = Camera.main.pixelRect; 
        return pixRect.Contains(new Vector2(Input.mousePosition.x, Input.mousePosition.y)); 
    }

    public void DrawInputLine(Rect viewport) {
        if (currLine != null) {
            Line.AssignLineMaterial(ref lineMaterial);
            lineMaterial.SetPass(0);

            GL.PushMatrix();
            GL.LoadPixelMatrix();
            GL.Viewport(viewport);
            currLine.Draw();
            GL.PopMatrix();
        }
    }
}

/*
 * Handles player reset and position queries: Reset moves the player to the start marker and resets
 * its MoveLogic and StepLogic, and the checks compare positions either by full distance or by
 * height alone.
 */
using UnityEngine;

public class CharacterState : MonoBehaviour {
    public Transform StartPosition;
    public MoveLogic Move;
    public StepLogic Step;

    public void Reset() {
        transform.position = StartPosition.position;
        Move.Reset();
        Step.Reset();
    }

    public Vector3 GetPosition() {
        // x is forced to 0, matching the world points that UserInput produces.
        return new Vector3(0, transform.position.y, transform.position.z);
    }
    
    public bool Distance(Vector3 oPos, float distance) {
        if (Vector3.Distance(oPos, transform.position) <= distance) {
            return true;
        }
        return false;
    }
    
    public bool HeightDistance(float oYPos, float distance) {
        if (Mathf.Abs(transform.position.y - oYPos) <= distance) {
            return true;
        }
        return false;
    }
}

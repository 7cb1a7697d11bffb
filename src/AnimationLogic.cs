/*
 * Feeds the character model's Animator each frame with the z distance moved since the previous
 * frame and the grounded flag, while MoveLogic calls the rotation methods to face the model along
 * a jump.
 */
using UnityEngine;

public class AnimationLogic : MonoBehaviour {
    CharacterController ccontroller;
    Transform character;
    Animator animator;
    float previousPositionZ;

    // Use this for initialization
    void Start () {
        ccontroller = GetComponent<CharacterController>();
        character = transform.FindChild("CharacterModel");
        animator = character.GetComponent<Animator> ();
        previousPositionZ = transform.position.z;
    }
    
    // Update is called once per frame
    void Update () {
        //Calculate the horizontal speed
        float currentPositionZ = transform.position.z;
        // The speed is a per-frame z step that is not scaled by Time.deltaTime, so moving from z
        // 4.0 to 4.1 gives 0.1 however long the frame lasted.
        animator.SetFloat("HorizontalMoveSpeed", Mathf.Abs(currentPositionZ - previousPositionZ));
        
        animator.SetBool("OnGround", ccontroller.isGrounded);
        previousPositionZ = currentPositionZ;
    }
	
	public void SetRotationLeft () {
		character.rotation = Quaternion.Euler(0, 180, 0);
	}
	
	public void SetRotationRight () {
		character.rotation = Quaternion.Euler(0, 0, 0);
	}
}

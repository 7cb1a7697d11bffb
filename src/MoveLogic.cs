/*
 * Moves the player with its CharacterController. When idle the player only falls under Gravity,
 * and SetTarget starts a two-phase jump: first a rise toward a point above and just short of the
 * landing target, then a fall while closing in on the target's z. Landing ends the jump, removes
 * the old stone through StepLogic and plays a sound, and a jump that lasts over 5 seconds kills
 * the player.
 */
using UnityEngine;

public class MoveLogic : MonoBehaviour {
	public float Gravity;
	public float JumpSpeed;
	public float VerticalSpeed;
	float jump;
    bool isjumping;

	Vector3 jumpTargetHighOrigin;
	Vector3 jumpTargetHigh;
	Vector3 jumpTargetLandingOrigin;
	Vector3 jumpTargetLanding;
	bool reachedJumpTargetHigh;
	
    CharacterController controller;
    AnimationLogic animate;
    StepLogic stepLogic;

    //Error
    float jumpTimer = 0;
    /// <summary>
    /// This is the distance within which a jump point counts as reached.
    /// </summary>
    float proximity = 0.25f;

	// Use this for initialization
	void Start () {
        controller = GetComponent<CharacterController>();
        animate = GetComponent<AnimationLogic>();
        stepLogic = GetComponent<StepLogic>();
	}
	
	// Update is called once per frame
    void Update() {
        if (isjumping) {
            JumpMove();
            jumpTimer += Time.deltaTime;

            if (jumpTimer > 5) {
                GlobalData.GamePlay.Die();
            }
        }
        else {
            //Gravity
            Vector3 fPos = Vector3.zero;
            fPos.y -= Gravity;
            controller.Move(fPos * Time.deltaTime);
        }
    }

    void JumpMove() {
        Vector3 fPos = Vector3.zero;

        float deltaTime = Time.deltaTime;
        // The step is capped at 0.05 s so a slow frame cannot carry the character far past a
        // target.
        if (deltaTime > 0.05f) {
            deltaTime = 0.05f;
        }

        if (!reachedJumpTargetHigh) {
            Vector3 direction = jumpTargetHigh - transform.position;
            Vector3 normalDirection = direction.normalized;
            float ydiff = direction.y;
            
            // Rise speed is JumpSpeed times the remaining height, capped at 1.5, so it slows near
            // the apex: 3 units below gives 1.5 × JumpSpeed, and 0.5 below gives 0.5 × JumpSpeed.
            if (ydiff > 1.5f) ydiff = 1.5f;
            
            fPos.y += jump * ydiff;
            fPos.z += normalDirection.z * VerticalSpeed;
            controller.Move(fPos * deltaTime);
                
            if (Mathf.Abs((jumpTargetHigh - transform.position).sqrMagnitude) <= proximity * proximity) {
                reachedJumpTargetHigh = true;
            }
        }
        else {
            Vector3 direction = jumpTargetLanding - transform.position;
            Vector3 normalDirection = direction.normalized;
            fPos.y -= Gravity;
            fPos.z += normalDirection.z * VerticalSpeed;
            controller.Move(fPos * deltaTime);
    
            // Only z is compared, so the jump ends at the target's column whatever the height.
            if (Mathf.Abs(jumpTargetLanding.z - transform.position.z) <= proximity) {
                isjumping = false;
                stepLogic.DestroyOldStone();
                GlobalData.MySoundLogic.Landing.Play();
            }
        }	
    }
   
    public void SetTarget (Vector3 target) {
		jumpTargetLanding = new Vector3();
		jumpTargetLanding.Set(target.x, target.y, target.z);

		if (jumpTargetLanding.z < transform.position.z) {
			animate.SetRotationLeft();
		}
		else {
			animate.SetRotationRight();
		}
		
		jumpTargetHigh = new Vector3();
		jumpTargetHigh.x = 0;
		jumpTargetHigh.y = jumpTargetLanding.y + 1f;
		
		if (jumpTargetLanding.z > transform.position.z) {
			// The apex sits 1 unit above and 1.4 units short of the landing on the approach side;
			// from z 0 to a target at (0, 3, 5), it is (0, 4, 3.6).
			jumpTargetHigh.z = jumpTargetLanding.z - 1.4f;
		}
		else {
			jumpTargetHigh.z = jumpTargetLanding.z + 1.4f;
		}
		
		reachedJumpTargetHigh = false;
		isjumping = true;
        jump = JumpSpeed;
        jumpTargetHighOrigin = transform.position;
        
        jumpTimer = 0;
        GlobalData.MySoundLogic.Jump.Play();
    }

    public bool IsJumping() {
        return isjumping;
    }
    
    public void Reset() {
        isjumping = false;
    }
}

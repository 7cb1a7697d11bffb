using UnityEngine;

/// <summary>
/// Simple gravity mover that runs only while PlayerMaster reports no ground.
/// </summary>
public class PlayerMove : MonoBehaviour {

    private PlayerMaster master;
    
    public float Gravity;

    // Use this for initialization
    void Start () {
        master = GetComponentInParent<PlayerMaster>();
    }    

    // Update is called once per frame
    void Update () {
		Vector3 fPos = Vector3.zero;

		if (!master.OnGround) {
			fPos.y -= Gravity;
		}

		// Moves the transform directly, without collision checks.
		transform.position += fPos * Time.deltaTime;
    }
}

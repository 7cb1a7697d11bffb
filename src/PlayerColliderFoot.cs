/*
 * Forwards the foot's collisions to the parent PlayerMaster: an Enemy reports a hit and a Platform
 * marks the player as grounded.
 */
using UnityEngine;

public class PlayerColliderFoot : MonoBehaviour {

    private PlayerMaster master;

    // Update is called once per frame
    void Update () {
    }

	void Start () {
		master = GetComponentInParent<PlayerMaster>();
	}

    void OnCollisionEnter(Collision collision) {
        switch (collision.collider.tag) {
            case "Enemy":
                master.SetEnemyHit();
                break;
			// This only ever sets grounded to true; nothing here clears it.
			case "Platform":
				master.SetOnGround(true);
				break;
            default:
                break;
        }
	}
}

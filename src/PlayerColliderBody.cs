/*
 * Forwards collisions with colliders tagged Enemy to the parent PlayerMaster and ignores every
 * other tag.
 */
using UnityEngine;

public class PlayerColliderBody : MonoBehaviour {

    private PlayerMaster master;

    // Use this for initialization
    void Start() {
        // The search covers this object and its parents and is done once at Start.
        master = GetComponentInParent<PlayerMaster>();
    }

    void OnCollisionEnter(Collision collision) {
        switch (collision.collider.tag) {
            case "Enemy":
                master.SetEnemyHit();
                break;
            default:
                break;
        }
    }
}

/*
 * Kills the player on any collision with a collider tagged PlayerHitbox.
 */
using UnityEngine;

public class KillPlayer : MonoBehaviour {

    void OnCollisionEnter(Collision collision) {
        if (collision.collider.CompareTag("PlayerHitbox")) {
            GlobalData.GamePlay.Die();
        }
    }
}

/*
 * Collects a star on its first contact with the player hitbox by spawning a particle, playing a
 * sound, scoring and removing the star.
 */
using UnityEngine;

public class StarCollect : MonoBehaviour {
	public GameObject CollectParticle;
		
	bool done;

	void OnCollisionEnter(Collision collision) {
		if (!done && collision.collider .tag == "PlayerHitbox") {
			// Destroy is deferred, so this flag stops a second contact from counting twice.
			done = true;
			Instantiate(CollectParticle, collision.transform.position, Quaternion.identity);
			GlobalData.MySoundLogic.Coin.Play();
			GlobalData.GamePlay.Collect();
			Destroy(gameObject);
		}
	}
}

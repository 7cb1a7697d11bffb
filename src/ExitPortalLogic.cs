/*
 * Sends the player to the next level on hitbox contact. It then ignores entries for 2 seconds, so
 * one touch causes one level change.
 */
using UnityEngine;

public class ExitPortalLogic : MonoBehaviour
{
	float coolDown;
    void Update()
    {
        if (coolDown > 0)
        {
            coolDown -= Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (coolDown <= 0 && other.tag == "PlayerHitbox")
        {
            coolDown = 2f;
            GlobalData.MySoundLogic.Warp.Play();
                
            GlobalData.GamePlay.NextLevel();

        }

    }
}

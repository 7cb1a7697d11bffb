/*
 * Moves the cloud upward at Speed only in Play state, and at a fixed 10 once the player is above y
 * 100. The Nebula sound plays while Player.HeightDistance with SoundDistance returns true and is
 * stopped otherwise. Contact with the player hitbox calls Die.
 */
using UnityEngine;

/// <summary>
/// Deadly cloud rising from below. It only moves and hums during live play.
/// </summary>
public class DeathParticle : MonoBehaviour
{
    public float Speed;
    public float SoundDistance;
    public CharacterState Player;

    private void Update()
    {
        if (GlobalData.GamePlay.State == GamePlayState.Play)
        {
            MoveUp();
            if (Player.HeightDistance(transform.position.y, SoundDistance))
            {
                GlobalData.MySoundLogic.Nebula.PlayOnce();
            }
            else
            {
                GlobalData.MySoundLogic.Nebula.Stop();
            }
        }
        else
        {
            GlobalData.MySoundLogic.Nebula.Stop();
        }
    }
    void MoveUp()
    {
        float tempSpeed = Speed;
        if (Player.transform.position.y > 100)
        {
            tempSpeed = 10;
        }
        Vector3 speed = new Vector3(0,tempSpeed,0);
        transform.position += speed * Time.deltaTime;
    }

    public void Reset()
    {
        // Reset returns the cloud to y -20 at the origin.
        transform.position = new Vector3(0, -20, 0);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerHitbox"))
        {
            GlobalData.GamePlay.Die();    
        }
    }
}

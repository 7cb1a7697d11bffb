/*
 * An explosion that can kill the player only between 0.2 and 0.6 seconds after it appears, because
 * its collider is switched on just for that window. The kill flag limits it to one Die call.
 */
using UnityEngine;

public class MineExplosionLogic : MonoBehaviour 
{
    ParticleSystem[] particle;
    bool kill = false;

    float ready = 0;
	
    void Start () 
    {
        particle = GetComponentsInChildren<ParticleSystem>();
        collider.enabled = false;
	}
	
	void Update () 
    {
        ready += Time.deltaTime;
        // Before 0.2 s the collider stays off as set in Start. After 0.6 s it is forced off every
        // frame.
        if (ready < 0.6f)
        {
            if (ready >= 0.2f)
            {
                collider.enabled = true;
            }
        }
        else
        {
            collider.enabled = false;
        }
        

		// The object is removed once every child particle system has finished.
		bool alive = false;
		for(int i = 0; i < particle.Length; i++)
		{
			if(particle[i].IsAlive())
			{
				alive = true;
			}
		}
		if(!alive)
		{
			Destroy(gameObject);
		}
	}
    void OnCollisionEnter(Collision collision)
    {
        //trigger for player kill
        if (!kill && collision.collider.CompareTag("PlayerHitbox"))
        {
            kill = true;
            GlobalData.GamePlay.Die();
        }
    }
}

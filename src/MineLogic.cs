/*
 * A dormant mine that wakes once Player.HeightDistance with four times EngageDistance and
 * Player.Distance with EngageDistance both return true. On waking it spins faster, starts its
 * particles, plays a sound and then homes in on the player at Speed. Any trigger or collision
 * while it is visible explodes it into the Explosion prefab.
 */
using UnityEngine;

public class MineLogic : MonoBehaviour 
{
    public float EngageDistance;
	public float Speed;

	bool active = false;
    public GameObject Explosion;

    SparkRotation rotate;
    ParticleSystem[] particle;
    bool done = false;

	void Start () 
	{
        rotate = GetComponent<SparkRotation>();
        particle = GetComponentsInChildren<ParticleSystem>();
	}
	
	void Update () 
	{
		if (active)
		{
			float step = Speed * Time.deltaTime;
			// MoveTowards moves at most step units and does not pass the target.
			transform.position = Vector3.MoveTowards(transform.position, GlobalData.GamePlay.Player.GetPosition(), step);
		}
		if (!active)
		{
			if(GlobalData.GamePlay.Player.HeightDistance(transform.position.y, EngageDistance * 4)
			   &&GlobalData.GamePlay.Player.Distance(transform.position, EngageDistance))
			{
				active = true;
				
                // Raises the SparkRotation tumble speed to 40 as a visible sign of waking.
                rotate.RotationSpeed = 40;
                for (int i = 0; i < particle.Length; i++)
                {
                    particle[i].Play();
                }

                GlobalData.MySoundLogic.Mine.Play();
			}
		}
	}

    private void Explode()
    {
        // done blocks a second explosion from further contacts before the destroyed object is
        // removed.
        done = true;
        Instantiate(Explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
        GlobalData.MySoundLogic.Explosion.Play();

    }
    private void OnTriggerEnter(Collider other)
    {
        if (!done && renderer.isVisible)
        {
            Explode();
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (!done && renderer.isVisible)
        {
            Explode();
        }
    }
}

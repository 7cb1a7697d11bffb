/*
 * Falls at a constant 16 units per second and kills the player on contact. Sparks or columns break
 * it only while it is visible. A defence line or the object named RockBreak always breaks it,
 * though the sound plays only when the rock is visible.
 */
using UnityEngine;

public class RockFall : MonoBehaviour 
{
    public GameObject Explosion;
    Vector3 gravity = new Vector3(0, -16, 0);

    void Update () 
    {
        transform.position += gravity * Time.deltaTime;
	}

    void Explode()
    {
        if (gameObject.renderer.isVisible)
        {
            GlobalData.MySoundLogic.Explosion.Play();
        }
        Instantiate(Explosion, transform.position, Explosion.transform.rotation);
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.CompareTag("PlayerHitbox"))
		{
			GlobalData.GamePlay.Die();
		}
		if (collision.collider.CompareTag("Spark") ||
			collision.collider.CompareTag("Column"))
		{
            if (renderer.isVisible)
            {
                Explode();
            }
		}
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("DefLine") || other.name == "RockBreak")
        {
            Explode();
        }
    }

}

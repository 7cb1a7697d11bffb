/*
 * Tumbles the object by RotationSpeed degrees per second on each axis, scaled by random weights
 * from -1 to 1 that are re-rolled every 0.1 to 0.5 s.
 */
using UnityEngine;

public class SparkRotation : MonoBehaviour
{
    public float RotationSpeed;
    Random random = new Random();

    /// <summary>
    /// timer starts above interval, so the first frame rolls new weights at once.
    /// </summary>
    float timer = 1;
    float interval = 0.5f;
    float rsx = 1, rsy = 1,rsz = 1;

	void Update () 
    {
        if (timer >= interval)
        {
            rsx = Random.Range(-1f, 1f);
            rsy = Random.Range(-1f, 1f);
            rsz = Random.Range(-1f, 1f);
            timer = 0;
            interval = Random.Range(0.1f, 0.5f);
        }

        transform.Rotate(RotationSpeed * rsx * Time.deltaTime, RotationSpeed * rsy * Time.deltaTime, RotationSpeed * rsz * Time.deltaTime);
        timer += Time.deltaTime;
	}
}

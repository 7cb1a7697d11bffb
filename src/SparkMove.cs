/*
 * Moves a visible spark between its start position and random nearby targets. Back within 0.1 of
 * the start, it picks a target offset by up to MaxDistance in y and z. It travels there at Speed
 * and then heads home. While off screen it stays where it is.
 */
using UnityEngine;

public class SparkMove : MonoBehaviour {
    public float Speed;
    public float MaxDistance;

    private bool OnWay = false;
    private Vector3 OriginalPosition;
    private Vector3 TargetPosition;

	// Use this for initialization
	void Start () {
        OriginalPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (renderer.isVisible)
        {
            if (OnWay)
            {
                transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, TargetPosition) < 0.1f)
                {
                    OnWay = false;
                }

            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, OriginalPosition, Speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, OriginalPosition) < 0.1f)
                {
                    // x is kept, so the motion stays in the y–z plane. Each offset is drawn
                    // separately from -MaxDistance to MaxDistance.
                    TargetPosition = transform.position + new Vector3(0, Random.Range(-MaxDistance, MaxDistance), Random.RandomRange(-MaxDistance, MaxDistance));
                    OnWay = true;
                }

            }
        }
	}
}

using UnityEngine;

public class StarAnimation : MonoBehaviour {
	public float RotationSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins around the Y axis at RotationSpeed degrees per second.
		transform.Rotate(0, RotationSpeed * Time.deltaTime, 0);	
	}
}

using UnityEngine;

/// <summary>
/// Demo animation that toggles the grounded flag every 2 seconds at a fixed run speed.
/// </summary>
public class PlayerAnimation : MonoBehaviour {
	Animator animator;
    float timer;
    bool ground;
    
    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update () {
        if (timer >= 2) {
            ground = !ground;
            timer = 0;   
        }
        timer += Time.deltaTime;

        animator.SetFloat("HorizontalMoveSpeed", 10f);
		animator.SetBool("OnGround", ground);
    }
}

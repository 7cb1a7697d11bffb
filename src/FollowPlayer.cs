/*
 * Eases the object vertically toward 5 units above the player with SmoothDamp and leaves x and z
 * unchanged. Reset jumps straight there without easing.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour 
{
    public Transform Player;
    public float DampTime;
    private Vector3 velocity = Vector3.zero;

    void Update()
    {
        Vector3 move = new Vector3(transform.position.x, Player.position.y+5, transform.position.z);
        transform.position = Vector3.SmoothDamp(transform.position, move, ref velocity, DampTime);
    }

    public void Reset()
    {
        transform.position = new Vector3(transform.position.x, Player.position.y+5, transform.position.z);
    }
}

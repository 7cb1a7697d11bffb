/*
 * Waits for its particle system to finish, then destroys its object and reports Dead to the
 * gameplay controller.
 */
using UnityEngine;

public class DieLogic : MonoBehaviour
{
    ParticleSystem ps;
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }
    void Update()
    {
        if (!ps.IsAlive())
        {
            Destroy(gameObject);
            GlobalData.GamePlay.Dead();
        }
    }
}

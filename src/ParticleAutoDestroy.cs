using UnityEngine;

/// <summary>
/// Removes a one-shot particle object once all its particles are gone.
/// </summary>
public class ParticleAutoDestroy : MonoBehaviour {
    private ParticleSystem ps;
    
    // Use this for initialization
    void Start () {
        ps = GetComponent<ParticleSystem>();
    }
    
    // Update is called once per frame
    void Update () {
        if (!ps.IsAlive()) 
        {
            Destroy(gameObject);
        }
    }
}

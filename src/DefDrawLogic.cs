/*
 * Replaces the previously spawned defence line on each call. It places the DefLine prefab at the
 * midpoint of the two points, stretches its z scale to their distance and turns it toward endP.
 */
using UnityEngine;

public class DefDrawLogic : MonoBehaviour 
{
    public GameObject DefLine;
    private GameObject lastDefLine;
    public void SpawnDefLine(Vector3 startP, Vector3 endP)
    {
        Destroy(lastDefLine);
        float dis = Vector3.Distance(startP, endP);
        Vector3 targetPos = Vector3.Lerp(startP, endP, 0.5f);
        lastDefLine = (GameObject)Instantiate(DefLine, targetPos, Quaternion.identity);
        lastDefLine.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, dis);
        lastDefLine.transform.LookAt(endP);

        ParticleSystem ps = lastDefLine.GetComponentInChildren<ParticleSystem>();
        // Emission scales with length, so a 5-unit line emits 30 particles per second.
        ps.emissionRate = dis * 6;

        GlobalData.MySoundLogic.Line.Play();
    }
}

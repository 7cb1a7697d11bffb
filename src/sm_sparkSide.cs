/*
 * Draws one vertical line of random sparks on a randomly chosen side of the module, then scatters
 * stars around it.
 */
using UnityEngine;

public class sm_sparkSide : SectorModule {

    public int SparkCount;
    public int StarCount;

    public GameObject[] SparkObject;
    public GameObject StarObject;

    public float averageDistance;
	
	void Start () {

        var sparks = new System.Collections.Generic.List<GameObject>();

        // Range(0, 2) yields only 0 or 1, so the default branch, which copies case 0, is not
        // reached.
        int randSide = UnityEngine.Random.Range(0, 2);
        VectorVariation sparkpos1 = new VectorVariation(new Vector3(0,0,-2.5f));
        // Horizontal 4.5 lets the line centre move 2.25 either way, keeping it within z [-4.75,
        // -0.25] here or [0.25, 4.75] on the other side.
        sparkpos1.Horizontal = 4.5f;

        VectorVariation sparkpos2 = new VectorVariation(new Vector3(0,0,2.5f));
        sparkpos2.Horizontal = 4.5f;

        switch (randSide)
        {
            case 0:
                // Gaps run from averageDistance/1.25 to twice averageDistance, for example 1.6 to
                // 4 when it is 2.
                sparks = CreateRandomObjectLine(SparkObject, sparkpos1, LineDirection.vertical, averageDistance / 1.25f, averageDistance * 2, 1, SparkCount);
                break;
            case 1:
                sparks = CreateRandomObjectLine(SparkObject, sparkpos2, LineDirection.vertical, averageDistance / 1.25f, averageDistance * 2, 1, SparkCount);
                break;
            default:
                sparks = CreateRandomObjectLine(SparkObject, sparkpos1, LineDirection.vertical, averageDistance / 1.25f, averageDistance * 2, 1, SparkCount);
                break;
        }


        VectorVariation starpos = new VectorVariation(Vector3.zero);
        starpos.Horizontal = 9;
        starpos.Vertical = 10;
        CreateObjectField(StarObject, starpos, 8f / StarCount, StarCount, sparks);
    }
}

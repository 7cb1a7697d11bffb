/*
 * Scatters sparks of random kinds in a box 9 wide and 10 high, spaced 12/SparkCount apart, then
 * stars in a 10 by 10 box kept 8/StarCount away from the sparks and from each other.
 */
using UnityEngine;

public class em_sparkRandom : SectorModule
{

    public int SparkCount;
    public int StarCount;

    public GameObject[] SparkObject;
    public GameObject StarObject;

    void Start()
    {
        VectorVariation spark = new VectorVariation(Vector3.zero);
        spark.Left = 4.5f;
        spark.Right = 4.5f;
        spark.Down = 5;
        spark.Up = 5;
        var sparks =CreateRandomObjectField(SparkObject, spark, 12f / SparkCount, SparkCount, null);

        VectorVariation starpos = new VectorVariation(Vector3.zero);
        starpos.Left = 5;
        starpos.Right = 5;
        starpos.Down = 5;
        starpos.Up = 5;
        CreateObjectField(StarObject, starpos, 8f / StarCount, StarCount, sparks);
    }
}

/*
 * Places sparks of random kinds first, then mines that avoid the sparks, then stars that avoid
 * both, all within about 10 by 10 around the module.
 */
using UnityEngine;

public class hm_mineandspark : SectorModule
{

    public GameObject MineObject;
    public int MineCount;
    public GameObject[] SparkObject;
    public int SparkCount;
    public GameObject StarObject;
    public int StarCount;

    void Start()
    {
        
        VectorVariation minepos = new VectorVariation(Vector3.zero);
        minepos.Left = 5;
        minepos.Right = 5;
        minepos.Down = 5;
        minepos.Up = 5;


        VectorVariation spark = new VectorVariation(Vector3.zero);
        spark.Left = 4.5f;
        spark.Right = 4.5f;
        spark.Down = 4.5f;
        spark.Up = 4.5f;
        var sparks = CreateRandomObjectField(SparkObject, spark, 12f / SparkCount, SparkCount, null);


        // The mines are appended to the sparks list after they are placed, so the star pass avoids
        // both kinds; the sparks themselves were placed with no regard to the mines.
        sparks.AddRange(CreateObjectField(MineObject, minepos, 12f / MineCount, MineCount, sparks));
        

        VectorVariation starpos = new VectorVariation(Vector3.zero);
        starpos.Left = 5;
        starpos.Right = 5;
        starpos.Down = 5;
        starpos.Up = 5;
        CreateObjectField(StarObject, starpos, 8f / StarCount, StarCount, sparks);
    }
}

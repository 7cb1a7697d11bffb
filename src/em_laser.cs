/*
 * Spawns LaserCount lasers at the module origin and hands each one's LaserLogic two random-height
 * points on opposite walls, then scatters stars in a 10 by 10 box without spacing them from the
 * lasers.
 */
using UnityEngine;

public class em_laser : SectorModule
{
    public GameObject LaserObject;
    public int LaserCount;
    public GameObject StarObject;
    public int StarCount;

    void Start()
    {
        for(int i = 0; i < LaserCount; ++i)
            CreateLaser();


        VectorVariation starpos = new VectorVariation(Vector3.zero);
        starpos.Left = 5; 
        starpos.Right = 5;
        starpos.Down = 5;
        starpos.Up = 5;
        CreateObjectField(StarObject, starpos, 10f / StarCount, StarCount, null);
    }

    private void CreateLaser()
    {
        GameObject laserObject = CreateObjectChild(LaserObject, Vector3.zero);
        LaserLogic laser = laserObject.GetComponent<LaserLogic>();
        // Integer Range(0, 2) yields 0 or 1, which picks the first wall; the second point goes on
        // the other wall.
        WallSide side = (WallSide)UnityEngine.Random.Range(0, 2);
        WallSide side2 = WallSide.left;
        if(side == WallSide.left)
            side2 = WallSide.right;
        laser.SetPosition(GetWallPositionRandom(side), GetWallPositionRandom(side2));
    }
}

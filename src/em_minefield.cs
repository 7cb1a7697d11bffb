/*
 * Scatters mines in a 10 by 10 box at least 12/MineCount apart, then stars in the same box kept
 * 10/StarCount away from the mines and from each other.
 */
using UnityEngine;

public class em_minefield : SectorModule {

    public GameObject MineObject;
    public int MineCount;
    public GameObject StarObject;
    public int StarCount;

	void Start () {
        VectorVariation minepos = new VectorVariation(Vector3.zero);
        minepos.Left = 5;
        minepos.Right = 5;
        minepos.Down = 5;
        minepos.Up = 5;
            

        var mines = CreateObjectField(MineObject,minepos , 12f / MineCount, MineCount, null);

        VectorVariation starpos = new VectorVariation(Vector3.zero);
        starpos.Left = 5;
        starpos.Right = 5;
        starpos.Down = 5;
        starpos.Up = 5;
        // Passing the mines makes the stars avoid them; for example, 5 stars need 2 units of
        // clearance.
        CreateObjectField(StarObject, starpos, 10f / StarCount, StarCount, mines);
	}
}

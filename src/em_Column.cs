/*
 * Fills the module with columns spread through y [-5, 5] on the centre line z 0, and with stars in
 * a 6 by 10 box placed without regard to the columns.
 */
using UnityEngine;

public class em_Column : SectorModule
{
    public GameObject ColumnObject;
    public int ColumnCount;
    public GameObject StarObject;
    public int StarCount;

    void Start()
    {
        VectorVariation colpos = new VectorVariation(Vector3.zero);
        colpos.Left = 0;
        colpos.Right = 0;
        colpos.Down = 5f;
        colpos.Up = 5;
        // Spacing shrinks as the count grows: 4 columns must be at least 2.5 apart.
        CreateObjectField(ColumnObject, colpos, 10f / ColumnCount, ColumnCount, null);

        VectorVariation starpos = new VectorVariation(Vector3.zero);
        starpos.Left = 3;
        starpos.Right = 3;
        starpos.Down = 5;
        starpos.Up = 5;
        CreateObjectField(StarObject, starpos, 10f / StarCount, StarCount, null);
    }
}

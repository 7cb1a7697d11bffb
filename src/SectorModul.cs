/*
 * Base code for sector modules that scatter child objects in a module's local space.
 * VectorVariation holds a centre and a spread in each direction, and samples random points in the
 * y-z plane. SectorModule uses it to place objects either in fields, keeping a minimum spacing
 * from each other and from given objects, or in lines spread out from a random centre. Each method
 * here that places an object does so through CreateObjectChild, which parents the instance to the
 * module so positions are local.
 */
using UnityEngine;
using System.Collections.Generic;

public enum LineDirection
{
    horizontal = 0,
    vertical = 1
}

/// <summary>
/// Random spread around a fixed point: Left and Right widen z below and above it, Down and Up widen
/// y. All start at 0, so an untouched instance yields the point itself with x set to 0.
/// </summary>
public class VectorVariation
{

    private Vector3 original;

    public VectorVariation(Vector3 origin)
    {
        original = origin;

        Left = 0;
        Right = 0;
        Up = 0;
        Down = 0;
    }

    public float Left { get; set; }
    public float Right { get; set; }
    public float Down { get; set; }
    public float Up { get; set; }

    public float Horizontal
    {
        get
        {
            return Left + Right;
        }

        set
        {
            // Splits a positive total evenly, so 9 gives 4.5 each side; zero or a negative value
            // clears both.
            if (value > 0)
            {
                Left = value / 2;
                Right = value / 2;
            }
            else
            {
                Left = 0;
                Right = 0;
            }
        }
    }

    public float Vertical
    {
        get
        {
            return Down + Up;
        }

        set
        {
            // Same split on y: Vertical 10 gives Down and Up of 5 each.
            if (value > 0)
            {
                Down = value / 2;
                Up = value / 2;
            }
            else
            {
                Down = 0;
                Up = 0;
            }
        }
    }

    public Vector3 GetVariantionVector()
    {
        // x is always 0, and float Range is inclusive, so Left 3 and Right 3 around z 0 give a z
        // anywhere in [-3, 3].
        return new Vector3(0, original.y + UnityEngine.Random.Range(-Down, Up), original.z + UnityEngine.Random.Range(-Left, Right));
    }
}

public class SectorModule : MonoBehaviour
{

    public int Chance;
    /// <summary>
    /// Places count copies of gobject at random field positions. The positions of otherObjects, and
    /// of each object placed here, are kept minDistance apart, so later objects avoid earlier ones;
    /// only the new objects are returned.
    /// </summary>
    protected List<GameObject> CreateObjectField(GameObject gobject, VectorVariation field, float minDistance, int count, List<GameObject> otherObjects)
    {

        var createdObjects = new List<GameObject>();
        var otherPositions = new List<Vector3>();
        if (otherObjects != null && otherObjects.Count > 0)
        {
            foreach (var other in otherObjects)
            {
                // Local positions are used here, matching the local positions this method assigns.
                otherPositions.Add(other.transform.localPosition);
            }
        }

        for (int i = 0; i < count; ++i)
        {
            var localPosition = GetFieldPositionWithDistance(field, minDistance, otherPositions, 100);
            createdObjects.Add(CreateObjectChild(gobject, localPosition));

            otherPositions.Add(localPosition);
        }

        return createdObjects;
    }

    /// <summary>
    /// Same as CreateObjectField, but each copy is made from a prefab picked at random from the
    /// array.
    /// </summary>
    protected List<GameObject> CreateRandomObjectField(GameObject[] gobject, VectorVariation field, float minDistance, int count, List<GameObject> otherObjects)
    {

        var createdObjects = new List<GameObject>();
        var otherPositions = new List<Vector3>();
        if (otherObjects != null && otherObjects.Count > 0)
        {
            foreach (var other in otherObjects)
            {
                otherPositions.Add(other.transform.localPosition);
            }
        }

        for (int i = 0; i < count; ++i)
        {
            var localPosition = GetFieldPositionWithDistance(field, minDistance, otherPositions, 100);
            // Integer Range excludes the upper bound, so every index from 0 to Length - 1 can be
            // chosen.
            createdObjects.Add(CreateObjectChild(gobject[UnityEngine.Random.Range(0, gobject.Length)], localPosition));

            otherPositions.Add(localPosition);
        }

        return createdObjects;
    }

    /// <summary>
    /// Returns a point on the left wall (z -5.5) or right wall (z 5.5), with y drawn from [-5.5,
    /// 5.5] because Vertical 11 splits into 5.5 each way.
    /// </summary>
    protected Vector3 GetWallPositionRandom(WallSide side)
    {
        var pos = new VectorVariation(Vector3.zero);
        switch (side)
        {
            case WallSide.left:
                pos = new VectorVariation(new Vector3(0, 0, -5.5f));
                break;
            case WallSide.right:
                pos = new VectorVariation(new Vector3(0, 0, 5.5f));
                break;
            default:
                break;
        }

        pos.Vertical = 11;

        return pos.GetVariantionVector();
    }

    /// <summary>
    /// Samples up to maxtry points and returns the first one that is not closer than minDistance to
    /// any listed position. If every try conflicts, it recurses with half the distance, for example
    /// 2, then 1, then 0.5, so a crowded field still yields a point at the cost of closer spacing.
    /// With no listed positions, the first sample is returned.
    /// </summary>
    private Vector3 GetFieldPositionWithDistance(VectorVariation field, float minDistance, List<Vector3> otherPositions, int maxtry)
    {

        var localPosition = Vector3.zero;

        bool found = false;
        for (int i = 0; i < maxtry; ++i)
        {
            localPosition = field.GetVariantionVector();

            bool conflict = false;

            // Check for distance to otherPositions

            foreach (var otherPos in otherPositions)
            {
                if (Vector3.Distance(localPosition, otherPos) < minDistance)
                {
                    conflict = true;
                    break;
                }
            }

            if (!conflict)
            {
                found = true;
                break;
            }
        }

        if (found)
            return localPosition;
        else
        {
            return GetFieldPositionWithDistance(field, minDistance / 2f, otherPositions, maxtry);
        }
    }

    /// <summary>
    /// Lays itemCount copies along a line through a random centre. Item 0 sits on the centre; odd
    /// items step out in the positive direction and even items in the negative, each gap drawn from
    /// [itemMinDistance, itemMaxDistance]. Every item then gets z jitter of variation/2 either way.
    /// </summary>
    protected List<GameObject> CreateObjectLine(GameObject gobject, VectorVariation linecenter, LineDirection direction, float itemMinDistance, float itemMaxDistance, float variation, int itemCount)
    {

        // Liste zum speichern der Sterne
        var createdObjects = new List<GameObject>();

        // Abstände zwischen Sternen
        float[] distances = new float[itemCount];

        // Zwischenvariable nächster  Abstand links
        float distancePreLeft = 0;
        // Zwischenvariable nächster  Abstand rechts
        float distancePreRight = 0;
        // Distanzen zwischenm Sternen errechnen
        for (int i = 0; i < distances.Length; ++i)
        {
            if (i == 0)
            {
                // Erster Stern ist immer im centrum
                distances[i] = 0;
            }
            else if (i % 2 != 0)
            {
                // Ungerade zahlen rechts
                distances[i] = distancePreLeft + UnityEngine.Random.Range(itemMinDistance, itemMaxDistance);
                // Running totals make each side grow outward: with gaps of 1.5, 1.2, 1.5 and 1.5
                // for items 1 to 4, the offsets are 0, 1.5, -1.2, 3.0 and -2.7.
                distancePreLeft = distances[i];
            }
            else
            {
                // Gerade zahlen links
                distances[i] = distancePreRight - UnityEngine.Random.Range(itemMinDistance, itemMaxDistance);
                distancePreRight = distances[i];
            }
        }

        // The centre is sampled once, so the whole line shifts together and only the per-item
        // jitter differs.
        var center = linecenter.GetVariantionVector();

        // Zeug in Unity umsetzen
        for (int i = 0; i < distances.Length; ++i)
        {
            switch (direction)
            {
                case LineDirection.horizontal:
                    var position1 = new Vector3(0, center.y, center.z + distances[i]);

                    var item1Variation = new VectorVariation(position1);
                    item1Variation.Horizontal = variation;

                    createdObjects.Add(CreateObjectChild(gobject, item1Variation.GetVariantionVector()));
                    break;
                case LineDirection.vertical:
                    // Vertical lines apply the offsets to y, but the jitter set through Horizontal
                    // still moves items along z.
                    var position2 = new Vector3(0, center.y + distances[i], center.z);

                    var item2Variation = new VectorVariation(position2);
                    item2Variation.Horizontal = variation;

                    createdObjects.Add(CreateObjectChild(gobject, item2Variation.GetVariantionVector()));
                    break;
                default:
                    break;
            }
        }

        return createdObjects;
    }

    /// <summary>
    /// Same layout as CreateObjectLine, with a random prefab from the array chosen for each item.
    /// </summary>
    protected List<GameObject> CreateRandomObjectLine(GameObject[] gobject, VectorVariation linecenter, LineDirection direction, float itemMinDistance, float itemMaxDistance, float variation, int itemCount)
    {

        // Liste zum speichern der Sterne
        var createdObjects = new List<GameObject>();

        // Abstände zwischen Sternen
        float[] distances = new float[itemCount];

        // Zwischenvariable nächster  Abstand links
        float distancePreLeft = 0;
        // Zwischenvariable nächster  Abstand rechts
        float distancePreRight = 0;
        // Distanzen zwischenm Sternen errechnen
        for (int i = 0; i < distances.Length; ++i)
        {
            if (i == 0)
            {
                // Erster Stern ist immer im centrum
                distances[i] = 0;
            }
            else if (i % 2 != 0)
            {
                // Ungerade zahlen rechts
                distances[i] = distancePreLeft + UnityEngine.Random.Range(itemMinDistance, itemMaxDistance);
                distancePreLeft = distances[i];
            }
            else
            {
                // Gerade zahlen links
                distances[i] = distancePreRight - UnityEngine.Random.Range(itemMinDistance, itemMaxDistance);
                distancePreRight = distances[i];
            }
        }

        var center = linecenter.GetVariantionVector();

        // Zeug in Unity umsetzen
        for (int i = 0; i < distances.Length; ++i)
        {
            switch (direction)
            {
                case LineDirection.horizontal:
                    var position1 = new Vector3(0, center.y, center.z + distances[i]);

                    var item1Variation = new VectorVariation(position1);
                    item1Variation.Horizontal = variation;

                    createdObjects.Add(CreateObjectChild(gobject[UnityEngine.Random.Range(0,gobject.Length)], item1Variation.GetVariantionVector()));
                    break;
                case LineDirection.vertical:
                    var position2 = new Vector3(0, center.y + distances[i], center.z);

                    var item2Variation = new VectorVariation(position2);
                    item2Variation.Horizontal = variation;

                    createdObjects.Add(CreateObjectChild(gobject[UnityEngine.Random.Range(0, gobject.Length)], item2Variation.GetVariantionVector()));
                    break;
                default:
                    break;
            }
        }

        return createdObjects;
    }

    /// <summary>
    /// Spawns at the module's position, parents the instance, then sets localPosition; this order
    /// makes the given position relative to this module.
    /// </summary>
    protected GameObject CreateObjectChild(GameObject gobject, Vector3 localPosition)
    {
        var Object = (GameObject)Instantiate(gobject, this.transform.position, Quaternion.identity);

        Object.transform.parent = this.transform;

        Object.transform.localPosition = localPosition;

        return Object;
    }
}

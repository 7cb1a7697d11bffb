/*
 * Builds one sector by stacking six module prefabs, each picked at random with a weight taken from
 * its SectorModule Chance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectorDifficulty : MonoBehaviour
{
    public GameObject[] module;
    public int LevelRangeStart;
    public int LevelRangeEnd;

    public List<GameObject> CreateSector()
    {
        var sectorElements = new List<GameObject>();
        //create 6 elemnts in sequenz
        for (int i = 0; i < 6; ++i)
        {
            //create sum of all module chance
            var sum = 0;
            for (int x = 0; x < module.Length; ++x)
            {
                sum += module[x].GetComponent<SectorModule>().Chance;
            }
            //roll the sum of chances and look where is was hit
            var rand = UnityEngine.Random.Range(0, sum);
            var counter = 0;
            for (int x = 0; x < module.Length; ++x)
            {
                counter += module[x].GetComponent<SectorModule>().Chance;
                if (counter > rand)
                {
                    // Slots are 12 apart, starting at y 28: 28, 40, up to 88.
                    sectorElements.Add((GameObject)Instantiate(module[x], new Vector3(0, 28 + (i * 12), 0), Quaternion.identity));
                    break;
                }
            }
        }
        return sectorElements;
    }
}

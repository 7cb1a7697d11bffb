/*
 * Swaps the active sector. NextSector removes the current sector's objects, then asks the
 * difficulty whose inclusive level range holds the level to build a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectorLogic : MonoBehaviour
{

    public SectorDifficulty[] Difficultys;

    private List<GameObject> currentSector;

    public void NextSector(int level)
    {
        Destroy();

        for(int i = 0; i < Difficultys.Length; ++i)
        {
            if(Difficultys[i].LevelRangeStart <= level && Difficultys[i].LevelRangeEnd >= level)
            {
                currentSector = Difficultys[i].CreateSector();
            }
        }
    }

    public void Destroy(){
        if(currentSector != null && currentSector.Count > 0){
            foreach (var module in currentSector)
            {
                UnityEngine.Object.Destroy(module);
            }
            // Clearing the list keeps a later Destroy call from acting on objects that are already
            // destroyed.
            currentSector.Clear();
        }
    }
}

/*
 * Sets the skybox to a random material from Skys, never repeating the previous pick when more than
 * one exists.
 */
using UnityEngine;

public class SkyLogic : MonoBehaviour
{

    public Material[] Skys;

    int last = 99;

    public void ChangeSky()
    {
        int rnd = UnityEngine.Random.Range(0, Skys.Length);
        while (rnd == last && Skys.Length > 1)
            rnd = UnityEngine.Random.Range(0, Skys.Length);

        last = rnd;
        RenderSettings.skybox = Skys[rnd];
    }
}

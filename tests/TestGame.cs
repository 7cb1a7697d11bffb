using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the host's scene for one test: a seeded random, its own PlayerPrefs file and
/// the settings read anew from it, as a new process would.
/// </summary>
public class TestGame
{
    public readonly Host Host;
    public readonly string Prefs;

    public TestGame(int seed = 1, string prefs = null)
    {
        Prefs = prefs ?? Path.GetTempFileName();
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.FilePath = Prefs;
        typeof(GlobalData).GetField("_mySettings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host = new Host();
    }

    public GameObject Player { get { return Host.Scene.Player; } }

    /// <summary>Runs the lines and returns what the last one printed.</summary>
    public string Run(params string[] lines)
    {
        string output = null;
        foreach (var line in lines)
            output = Host.Run(line);
        return output;
    }

    /// <summary>Starts play with the generated modules removed, so nothing but the test's own hazards is near.</summary>
    public string StartEmpty()
    {
        Run("click start");
        GlobalData.GamePlay.Sector.Destroy();
        return Run("wait 0.1");
    }

    /// <summary>A prefab that a module of the scene's sector holds.</summary>
    public static GameObject Prefab<T>(System.Func<T, GameObject> pick) where T : SectorModule
    {
        var modules = GlobalData.GamePlay.Sector.Difficultys.SelectMany(d => d.module);
        return pick(modules.Select(m => m.GetComponent<T>()).First(m => m != null));
    }

    public static GameObject Place(GameObject prefab, float y, float z)
    {
        return (GameObject)Object.Instantiate(prefab, new Vector3(0, y, z), Quaternion.identity);
    }

    public static T[] Live<T>() where T : Component { return Object.FindObjectsOfType<T>(); }
}

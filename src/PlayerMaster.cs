using UnityEngine;

//Haupt-Script für den Spieler
//Attribute hier abfragen
public class PlayerMaster : MonoBehaviour {
    public bool OnGround {
        get;
        private set;
    }
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Logs every change to the console.
    /// </summary>
    public void SetOnGround(bool g) {
        OnGround = g;
        print("OnGround: " + g.ToString());
    }

    public void SetEnemyHit() {
    }
}

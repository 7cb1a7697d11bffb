using UnityEngine;

/// <summary>
/// Beam whose length comes from its z scale, cut short where a defence line crosses it.
/// </summary>
public class LaserLogic : MonoBehaviour {
	Transform startPoint; //laser ice start point
	Transform endPoint; //laser end point
	LineRenderer beam; //laser graphics renderer
	float distanceToEndPoint; //distance to end point
    Vector3 normalescale = Vector3.zero; //empty

	void Start () {
        //set positions
		startPoint = transform.FindChild ("StartPoint");
        endPoint = transform.FindChild("EndPoint");
        beam = startPoint.GetComponentInChildren<LineRenderer>();
		// Keeps the raycast length at least 0.1 when SetPosition has not supplied a distance.
		if (distanceToEndPoint < 0.1f) {
		    	distanceToEndPoint = 0.1f;
		}
	}
    void Update () {
		CheckForDefCol();
	}


    /// <summary>
    /// Looks the children up itself so it works even when called before Start.
    /// </summary>
    public void SetPosition(Vector3 point1, Vector3 point2)
    {
        startPoint = transform.FindChild("StartPoint");
        endPoint = transform.FindChild("EndPoint");
        beam = startPoint.GetComponentInChildren<LineRenderer>();
        startPoint.localPosition = point1;
        endPoint.localPosition = point2;
        
        startPoint.LookAt(endPoint);
        distanceToEndPoint = Vector3.Distance(startPoint.position,endPoint.position);
        // Remembers the full-length scale. CheckForDefCol restores it whenever nothing blocks the
        // beam.
        normalescale = new Vector3(beam.transform.localScale.x, beam.transform.localScale.y, distanceToEndPoint);
        beam.transform.localScale = normalescale;
    }
    void CheckForDefCol()
    {
        // Only colliders on layer 10 are considered.
        int layerMask = 1 << 10; // mask @ def line layer
        RaycastHit[] hits;
        hits = Physics.RaycastAll(startPoint.position, startPoint.TransformDirection(Vector3.forward), distanceToEndPoint, layerMask);
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance)); // nearest first; RaycastAll keeps no order

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];
            if (hit.collider.CompareTag("DefLine"))
            {
                // The beam is cut to the distance of the nearest defence line hit, then the search stops.
                beam.transform.localScale = new Vector3(beam.transform.localScale.x, beam.transform.localScale.y, hit.distance);
                return;
            }
        }
        beam.transform.localScale = normalescale;
    }
}

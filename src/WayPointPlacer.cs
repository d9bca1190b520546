/*
 * Runs in edit mode too; holds the waypoint placement settings and finds the NPCPath on the same
 * object.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class WayPointPlacer : MonoBehaviour {

	public float minimalWaypointDistance = 4f;

	public GameObject wayPointPrefab;

	public float zOffset;

	Vector3 lastPosition;


	// Use this for initialization
	void Start () {
	
	}

	NPCPath GetNPCPath(){
		return this.gameObject.GetComponent<NPCPath> ();
	}
}

/*
 * Holds per-point speed and pause settings; its renderer is hidden once play starts.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {

	public float speedAmount = 1f;
	public bool isPausePoint;
	public float pauseTime;

	[HideInInspector]
	public bool alreadyStopHere;

	// Use this for initialization
	void Start () {
		GetComponent<Renderer> ().enabled = false;
	}
}

/*
 * Tracks whether any camera currently renders this object, using Unity's visibility callbacks.
 */
using UnityEngine;

public class VisibleOrNot : MonoBehaviour {

	public bool objectIsVisible;
	// Use this for initialization
	void Start () {
	
	}

	void OnBecameVisible() {
		objectIsVisible = true;
	}

	void OnBecameInvisible() {
		objectIsVisible = false;
	}
}

/*
 * Per-mover state: Start caches the transform and attaches VisibleOrNot to the first child, which
 * must exist.
 */
using UnityEngine;

public class PathToMove : MonoBehaviour {
	public bool rotated = false;
	public Transform myTransform;
	public VisibleOrNot visibleOrNot;

	void Start () {
		myTransform = GetComponent<Transform> ();
		visibleOrNot = myTransform.GetChild (0).gameObject.AddComponent<VisibleOrNot> ();
	}
}

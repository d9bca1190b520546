/*
 * Aims this object at a MainRotor transform each physics step, tilted 6 degrees; if Start finds
 * none beneath it, FixedUpdate keeps searching the scene's ChopperController.
 */
using UnityEngine;

public class TGSmoothLookAt : MonoBehaviour
{
	public Transform target;
	public bool smooth;
	public float damping = 6f;
	
	void FixedUpdate() {
		if (target != null) {
			transform.LookAt(target);
			transform.Rotate(6, 0, 0);
		} else {
			ChopperController chopper = FindObjectOfType<ChopperController>();
			target = chopper.transform.Search("MainRotor");
		}
	}

    void Start ()
	{
		smooth = false;
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody> ().freezeRotation = true;
		target = transform.Search("MainRotor");
	}
}

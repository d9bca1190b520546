/*
 * Places this camera above the chopper's CG child and aims it at that point.
 */
using UnityEngine;

public class CameraWing : AircraftCamera {

	private GameObject pivotCamera;
	private GameObject pivotToLookAt;
	private Vector3 finalPos;
	
	public override void init() { }
	
	private void Update() {
	}


	public override void enable() {
		if (pivotCamera == null) {
            ChopperController chopper = FindObjectOfType<ChopperController>();

            Transform cg = chopper.transform.Search("CG");
            pivotCamera = cg.gameObject;

			gameObject.transform.position = pivotCamera.transform.position;
			gameObject.transform.position += gameObject.transform.up * 25;

            // Placed only once, 25 units from CG along the camera's up at that moment; the local
            // position is kept so later enables return to the same spot relative to the parent.
            finalPos = gameObject.transform.localPosition;
        }

		gameObject.transform.localPosition = finalPos;
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.transform.LookAt(pivotCamera.transform);


    }
	
	public override void disable() {
	}
}

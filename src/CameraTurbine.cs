/*
 * Places this camera near the chopper's Exhausts child and aims it at a point 3.5 world units
 * along x from PivotHead; both pivots are looked up on the first enable only.
 */
using UnityEngine;

public class CameraTurbine : AircraftCamera {
    private GameObject pivotCamera;
    private GameObject pivotToLookAt;

    public override void init() { }

    private void Update() {
    }

    public override void enable() {
        if (pivotCamera == null) {
            ChopperController chopper = FindObjectOfType<ChopperController>();

            pivotToLookAt = chopper.transform.Find("PivotHead").gameObject;

            pivotCamera = chopper.transform.Search("Exhausts").gameObject;
        }

        gameObject.transform.position = pivotCamera.transform.position;

        // These 2 unit back and right offsets use the camera's rotation from before this enable's
        // LookAt, so they depend on where it last faced.
        gameObject.transform.position -= gameObject.transform.forward * 2;
        gameObject.transform.position += gameObject.transform.right * 2;
		
		gameObject.transform.LookAt(new Vector3(pivotToLookAt.transform.position.x + 3.5f , pivotToLookAt.transform.position.y, pivotToLookAt.transform.position.z));
    }

    public override void disable() {
    }
}

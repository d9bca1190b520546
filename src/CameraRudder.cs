/*
 * Places this camera half a unit above a beacon on the scene's chopper and aims it at the
 * chopper's PivotHead with a fixed 15 degree pitch.
 */
using UnityEngine;

public class CameraRudder : AircraftCamera {
    private GameObject pivotCamera;
    private GameObject pivotToLookAt;

    public override void init() { }

    private void Update() {
    }

    public override void enable() {
        // Pivots are looked up on the first enable only and then reused. A chopper named
        // ufo(Clone) is searched for BEACON_RUDDER by name; any other uses its first LightBlinking
        // child whose lower-case name contains "rudder".
        if (pivotCamera == null) {
            ChopperController chopper = FindObjectOfType<ChopperController>();
            if (chopper.gameObject.name != "ufo(Clone)") {
                pivotToLookAt = chopper.transform.Find("PivotHead").gameObject;
                var blinkingLights = chopper.GetComponentsInChildren<LightBlinking>();
                for (int i = 0; i < blinkingLights.Length; i++) {
                    if (blinkingLights[i].gameObject.name.ToLower().IndexOf("rudder") >= 0) {
                        pivotCamera = blinkingLights[i].gameObject;
                        break;
                    }
                }
            }
            else {
                pivotToLookAt = chopper.transform.Find("PivotHead").gameObject;
                pivotCamera = chopper.transform.Search("BEACON_RUDDER").gameObject;
            }
        }
        gameObject.transform.position = new Vector3(pivotCamera.transform.position.x, pivotCamera.transform.position.y + 0.5f, pivotCamera.transform.position.z);
        gameObject.transform.LookAt(pivotToLookAt.transform);
        // Of the LookAt result only the yaw is kept; local pitch is set to 15 and roll to 0.
        gameObject.transform.localEulerAngles = new Vector3(15, gameObject.transform.localEulerAngles.y, 0);
    }

    public override void disable() {
    }
}

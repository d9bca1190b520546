/*
 * Parents this camera 50 units above the helipad nearest the chopper and narrows its child
 * camera's field of view with that distance; disable restores the field of view.
 */
using UnityEngine;

public class CameraTower : AircraftCamera {

    private GameObject pivotCamera;
    private GameObject pivotToLookAt;
    private float distance;
    Camera camChild;
    float firstFieldOfView;

    public override void init() { }

    private void Update() {
    }

    public override void enable() {
        ChopperController chopper = FindObjectOfType<ChopperController>();
        MissionController mission = FindObjectOfType<MissionController>();

        int index = 0;
        float auxDistance = 99999;
        for (int i = 0; i < mission.Helipads.Length; i++) {
            float newDistance = Vector3.Distance(mission.Helipads[i].transform.position, chopper.transform.position);
            if (newDistance < auxDistance) {
                auxDistance = newDistance;
                index = i;
            }
        }
        distance = auxDistance;
		camChild = GetComponentInChildren<Camera>();
		// Read again on every enable; it is still the original value because CameraManager calls
		// disable, which restores it, before each enable.
		firstFieldOfView = camChild.fieldOfView;


		// The view narrows 1 degree per 100 units of distance, from the original value up to 200
		// units and from 30 beyond, with a floor of 1: at 150 units it is the original minus 1.5,
		// at 500 units 30 - 5 = 25, at 3000 units 0 is raised to 1.
		float intervalo = distance / 100;
		camChild.fieldOfView = (distance > 200 ? 30 : firstFieldOfView) - intervalo;

		camChild.fieldOfView = (camChild.fieldOfView < 1 ? 1 : camChild.fieldOfView);

        gameObject.transform.parent = mission.Helipads[index].transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localPosition += Vector3.up * 50;
    }

    public override void disable() {
		if (camChild != null)
			camChild.fieldOfView = firstFieldOfView;
    }
}

/*
 * Orbit view whose enable asks an attached TGMouseOrbit, if any, to re-center.
 */
using UnityEngine;

public class CameraOrbit : AircraftCamera {

	public override void init() { }

	private void Update() {
	}

	public override void enable() {
        TGMouseOrbit orbitCamera = GetComponent<TGMouseOrbit>();

        if (orbitCamera != null)
            orbitCamera.centerView();
	}

	public override void disable() {
	}
}

/*
 * Refills MissionController.ammo at 5 per second while this object is inside a trigger tagged
 * Water. It mirrors the value on the HUD waterCharge slider, which the first Water contact
 * reveals.
 */
using UnityEngine;

public class pipeCheckGetWater : MonoBehaviour {
	
	private MissionController missionController;
	private HudCanvasScript hudCanvasScript;
	private bool entrou;

	void Start() {
		missionController = GameObject.FindObjectOfType<MissionController>();
		hudCanvasScript = Object.FindObjectOfType<HudCanvasScript> ();
	}

	void Update () {		
		// Refilling stops only once ammo reaches 5.1, so the last frame can overshoot, e.g. 5.05 +
		// 5×0.02 = 5.15.
		if (entrou && missionController.ammo < 5.1f) {
			missionController.ammo += 5f * Time.deltaTime;
			hudCanvasScript.waterCharge.value = missionController.ammo;
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Water") {
			entrou = true;
			if (entrou &&!hudCanvasScript.waterCharge.gameObject.activeSelf) {
				hudCanvasScript.waterCharge.gameObject.SetActive(true);
			}
		} 
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Water") {
			entrou = false;
		}
	}
}

/*
 * Keeps this effect 15 units above the current helicopter. Start rotates it once, sets the
 * helicopter's AudioSource to a fully 3D spatial blend, and schedules a refresh every 2 seconds,
 * with the first after 0.1 seconds. Each refresh picks the menu or in-game helicopter according to
 * MissionController.Ingame. Update copies that position every frame and does nothing until a
 * helicopter has been found.
 */
using UnityEngine;

public class snowFollow : MonoBehaviour  {

	private MissionController missionController;
	
	private Vector3 desloc;
	private Transform helicopter;
	
	void Start () {
		missionController = GameObject.FindObjectOfType<MissionController>();
		transform.Rotate(270f, 90f, 0f);			
		if (MissionController.Ingame) {
			missionController.HelicopterInGame.GetComponent<AudioSource>().spatialBlend = 1f;	
		} else {
			missionController.currentHelicopter.GetComponent<AudioSource>().spatialBlend = 1f;	
		}
		InvokeRepeating("updateHelicopterForRain",0.1f, 2f);		
	}
	
	public void updateHelicopterForRain() {
		// Looks the controller up again if it is missing or destroyed.
		if (missionController == null) {
			missionController = Object.FindObjectOfType<MissionController>();
		}
		if (missionController != null) {
			if (!MissionController.Ingame) {
					helicopter = missionController.menuController.helicopterMenu.transform;
			} else {
				helicopter = missionController.HelicopterInGame.transform;
			}
		}
	}
	
	void Update () {
		if (helicopter == null) {
			return;
		}
		desloc.x = helicopter.position.x;
		desloc.y = helicopter.position.y + 15f;
		desloc.z = helicopter.position.z;
		transform.position = desloc;
	}	
}

/*
 * Polls every 0.05 s until an Aircraft exists. It then stops polling, hides the one-engine area
 * and directional textures, reruns the joypad sizing, and caches all AircraftCameras.
 */
using UnityEngine;

public class JoystickThrottle : JoystickController {


	private int CurrentCameraIndex;
	private AircraftCamera[] AircraftCameras;
	private float throttle;
	private float oldThrottle;

	public GUITexture areaOneEngine;
	public GUITexture directionalOneEngine;

	public override void init() {

		InvokeRepeating ("getPlane",0.05f,0.05f);
	}

	void getPlane(){
		Aircraft aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;

		if(aircraft == null){
			return;
		}

		CancelInvoke ("getPlane");

		areaOneEngine.enabled = false;
		directionalOneEngine.enabled = false;

		// Because joypadResized is already set, this second sizing keeps the already shrunk limits
		// rather than shrinking them again.
		redimesionJoypad ();

		AircraftCameras = FindObjectsOfType(typeof(AircraftCamera)) as AircraftCamera[];
	}

	void Start ()  {
		
	}

	void FixedUpdate () {
		
	}

	public override void clicked() {

	}

}

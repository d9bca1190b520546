/*
 * Picks a view distance from the quality level at startup and applies it to fog and to every
 * camera present then. The object survives scene loads, and Update counts frames in windows of
 * about one second.
 */
using UnityEngine;

public class CameraFarController : MonoBehaviour {

	public static float MAX_CAMERA_FAR = 2500f;

	// Use this for initialization
	void Start () {
		// Levels below 2 give 1000, below 4 give 1500 and below 7 give 2500; higher levels keep
		// the current value.
		if (QualitySettings.GetQualityLevel () < 2) {
			MAX_CAMERA_FAR = 1000f;
		} else if (QualitySettings.GetQualityLevel () < 4) {
			MAX_CAMERA_FAR = 1500f;
		} else if (QualitySettings.GetQualityLevel () < 7) {
			MAX_CAMERA_FAR = 2500f;
		}
	 
		timeA = Time.time;
		DontDestroyOnLoad (this);

		SetAllCamerasAndFogFar ();
	}

	public void SetAllCamerasAndFogFar() {
		RenderSettings.fogStartDistance = MAX_CAMERA_FAR / 1.2f;
		RenderSettings.fogEndDistance = MAX_CAMERA_FAR;

		Camera[] cameras = FindObjectsOfType<Camera> ();
		foreach (var cam in cameras) {
			cam.farClipPlane = MAX_CAMERA_FAR + 100;
		}
	}

	float timeA;
	public int fps;
	public int lastFPS;
	public GUISkin guiSkin;


	// Update is called once per frame
	void Update () {
		if (Time.time - timeA <= 1){
			fps++;
		} else {
			lastFPS = fps + 1;
			timeA = Time.time;
			fps = 0;
		}
	}
}

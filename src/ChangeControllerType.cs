/*
 * Stores the player's control choice in the PlayerPrefs key "Control", where 0 means accelerometer
 * and any other value means joystick. It copies that choice onto the scene's MissionController and
 * switches between two highlight objects to show the active mode. Start finds the controller
 * first, so CheckController and the Enabled methods need it to be present before they run.
 */
using UnityEngine;

public class ChangeControllerType : MonoBehaviour {

	private MissionController missionController;
	public GameObject glowjoy;
	public GameObject glowphone;
	public GameObject headerText; 

	// Use this for initialization
	void Start () {
		missionController = FindObjectOfType<MissionController> ();
		CheckController ();
	}

	public void CheckController () {
		if (PlayerPrefs.GetInt ("Control") == 0) {
			AcceleromterEnabled();
		} else {
			JoystickEnabled();
		}
	}

	/// <summary>
	/// Flips between 0 and 1; a stored value such as 2 counts as joystick and flips to 0.
	/// </summary>
	public void Clicked() {
		if (PlayerPrefs.GetInt ("Control") == 0) {
			PlayerPrefs.SetInt ("Control", 1);
		} else {
			PlayerPrefs.SetInt ("Control", 0);
		}
		PlayerPrefs.Save ();
		CheckController ();
	}

	public void AcceleromterEnabled() {
		PlayerPrefs.SetInt ("Control", 0);
		missionController.joystickenabled = false;
		glowjoy.SetActive (false);
		glowphone.SetActive (true);
		PlayerPrefs.Save ();
	}

	public void JoystickEnabled() {
		PlayerPrefs.SetInt ("Control", 1);
		missionController.joystickenabled = true;
		glowjoy.SetActive (true);
		glowphone.SetActive (false);
		PlayerPrefs.Save ();
	}
}

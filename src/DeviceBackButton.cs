/*
 * Turns each Escape press into closing one layer of UI. In menus it closes the offers or fuel
 * screen or toggles the quit prompt; in a mission it closes the description or a pause sub-panel,
 * opens pause, or resumes. The HUD script is looked up on the first press and cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviceBackButton : MonoBehaviour {

	public GameObject OffersScreen;
	public GameObject FuelScreen;
	public GameObject DescriptionMenu;
	public GameObject CloseGameScreen;
	public MissionController missionController;
	HudCanvasScript hudCanvasScript;

	private void performAcition(){
		if (hudCanvasScript == null) {
			hudCanvasScript = FindObjectOfType<HudCanvasScript> ();
		}
		if (!MissionController.Ingame) {
			// The branches are exclusive, so one press changes one screen: offers take priority
			// over fuel, and both take priority over the quit prompt.
			if (OffersScreen.activeSelf) {
				OffersScreen.SetActive (false);
			} else if (FuelScreen.activeSelf) {
				FuelScreen.SetActive (false);
			} else if (!FuelScreen.activeSelf && !OffersScreen.activeSelf && !CloseGameScreen.activeSelf) {
				CloseGameScreen.SetActive (true);
			} else if (CloseGameScreen.activeSelf) {
				CloseGameScreen.SetActive (false);
			}
		}

		// Checked apart from the menu block, so if a mission starts during the menu branch it is
		// handled in the same press too.
		if (MissionController.Ingame) {
			if (DescriptionMenu.activeSelf) {
				missionController.OnlyDisableMisionCanvas ();
			} else if (!DescriptionMenu.activeSelf && !hudCanvasScript.PauseMenu.activeSelf) {
				hudCanvasScript.PauseEnable ();
			} else if (hudCanvasScript.Pausesc.leavepanel.activeSelf) {
				hudCanvasScript.Pausesc.leavepanel.SetActive (false);
			} else if (hudCanvasScript.Pausesc.controlChangePanel.activeSelf) {
				
				hudCanvasScript.Pausesc.controlChangePanel.SetActive (false);
				hudCanvasScript.Pausesc.controlEnabled = false;
				                                                                                       
			} else if (hudCanvasScript.PauseMenu.activeSelf) {
				hudCanvasScript.Pausesc.ResumeGame ();
			}
		}
	
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("fd");
			performAcition ();
		}
	}
}

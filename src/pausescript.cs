/*
 * Drives the pause panel: the map zoom buttons, the choice between accelerometer and joystick
 * steering, and the confirmation before leaving to the menu. Awake finds the MissionController and
 * HudCanvasScript that most methods use, so both must exist in the scene. Each zoom press, and
 * each time the panel is enabled, ends with HudCanvasScript.Atualizarscalemap. The steering choice
 * is saved in PlayerPrefs under "Control": 0 for accelerometer, 1 for joystick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause menu panel. Showing it pauses play through PelroVex, and ResumeGame hides it again.
/// </summary>
public class pausescript : MonoBehaviour {
	
	private MissionController missionController;
	private HudCanvasScript hudCanvasScript;
	public Image joysticktext;
	public Image accelerometertext;
	public GameObject glowjoy;
	public GameObject glowphone;
	public GameObject manche;
	public GameObject leavepanel;
	public GameObject controlChangePanel;
	public RectTransform map;
	public Image minusbtn;
	public Image plusbtn;
	/// <summary>
	/// Zoom step: 0 is the original map size and 1 is 1.8 times it. The buttons keep it in that
	/// range.
	/// </summary>
	public int ampliCount;
	public bool controlEnabled;

	public GameObject controlButton;
	public Sprite btnSpritePC;
	
	/// <summary>
	/// Unzoomed map size read in Awake, which both zoom buttons scale from.
	/// </summary>
	private Vector2 startsize;

	public void PlusMap(){
		// Only one zoom step exists: a 200×100 map becomes 360×180, and a further press just keeps
		// plus greyed.
		if(ampliCount < 1){
			ampliCount++;
			minusbtn.color = new Color (1f,1f,1f,1f);
			map.sizeDelta = startsize*1.8f;
			plusbtn.color = new Color (0.5f,0.5f,0.5f,0.5f);
		}else{
			plusbtn.color = new Color (0.5f,0.5f,0.5f,0.5f);
		}
		hudCanvasScript.Atualizarscalemap();
	}

	public void MinusMap(){
		if(ampliCount > 0){
			ampliCount--;
			plusbtn.color = new Color (1f,1f,1f,1f);
			minusbtn.color = new Color (0.5f,0.5f,0.5f,0.5f);
			map.sizeDelta = startsize;
		}else{
			minusbtn.color = new Color (0.5f,0.5f,0.5f,0.5f);
		}
		hudCanvasScript.Atualizarscalemap();
	}

	void Awake() {		
		ampliCount = 0;
		startsize = map.sizeDelta;
		missionController = Object.FindObjectOfType<MissionController>();
		hudCanvasScript = Object.FindObjectOfType<HudCanvasScript>();

		// On macOS and Windows 10 builds the control button shows the PC sprite and its Button is
		// disabled, so clicks on it do nothing.
		if(PublishSettingsController.publishingPlatform.platformFamily == PublishingPlatform.PlatformFamily.AppleMacOSX
		|| PublishSettingsController.publishingPlatform.platformFamily == PublishingPlatform.PlatformFamily.Windows10)
		{
			controlButton.GetComponent<Image>().sprite = btnSpritePC;
			controlButton.GetComponent<Button>().enabled = false;
		}
	}

	void OnEnable () {
		if(ampliCount == 0){
			minusbtn.color = new Color (0.5f,0.5f,0.5f,0.5f);
		}
		hudCanvasScript.Atualizarscalemap();
		PelroVex.PauseGame();
	}

	public void BackToMenu() {
		Debug.Log ("PauseScript BackToMenu() HideBanner");
	    PelroVex.HideBanner();

		leavepanel.SetActive(true);
		controlChangePanel.SetActive(false);
	}

	public void Yestomenu() {
		PelroVex.ResumeGame();
		missionController.onButtonGameOver();
		Debug.Log ("PauseScript Yestomenu() HideBanner");
		PelroVex.HideBanner();
	}

	public void Notomenu() {
		leavepanel.SetActive(false);
	}

	public void ResumeGame () {
		Debug.Log ("PauseScript ResumeGame() ShowBanner");
		PelroVex.ShowBanner();
		PelroVex.ResumeGame();
        
		// Deactivating the panel means the next showing runs OnEnable and pauses again.
		gameObject.SetActive(false);
		leavepanel.SetActive(false);
		controlChangePanel.SetActive(false);
	}

	public void ControlsActivatePanel() {

		if (!controlEnabled) {
			controlChangePanel.SetActive(true);
			controlEnabled = true;
		} 
		else if (controlEnabled) {
			controlChangePanel.SetActive(false);
			controlEnabled = false;
		}
		// Re-applies the saved choice on each toggle so the highlights match it. A missing key
		// reads as 0, which means accelerometer.
		if (PlayerPrefs.GetInt("Control") == 0) {
			AcceleromterEnabled();
		} else {
			JoystickEnabled();
		}
	}

	public void AcceleromterEnabled () {
		PlayerPrefs.SetInt("Control", 0);
		missionController.joystickenabled = false;
		manche.SetActive(false);

		// The selected option gets a white fill with a black outline, and the other gets a black
		// fill with a white outline.
		joysticktext.GetComponent<Outline>().effectColor = new Color (1f,1f,1f,1f);
		joysticktext.GetComponent<Image>().color = new Color (0f,0f,0f,1f);

		accelerometertext.GetComponent<Outline>().effectColor = new Color (0f,0f,0f,1f);
		accelerometertext.GetComponent<Image>().color = new Color (1f,1f,1f,1f);
		glowjoy.SetActive(false);
		glowphone.SetActive(true);
	}

	public void JoystickEnabled () {
		PlayerPrefs.SetInt("Control", 1);
		manche.SetActive(true);
		// Needs an object tagged Helicopter with a ChopperController. Manche is activated first,
		// and FindObjectOfType skips inactive objects.
		GameObject.FindWithTag("Helicopter").GetComponent<ChopperController>().joystick = FindObjectOfType<Joystick>();
		missionController.joystickenabled = true;

		joysticktext.GetComponent<Outline>().effectColor = new Color (0f,0f,0f,1f);
		joysticktext.GetComponent<Image>().color = new Color (1f,1f,1f,1f);

		accelerometertext.GetComponent<Outline>().effectColor = new Color (1f,1f,1f,1f);
		accelerometertext.GetComponent<Image>().color = new Color (0f,0f,0f,1f);
		glowjoy.SetActive(true);
		glowphone.SetActive(false);		
	}
}

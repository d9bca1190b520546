/*
 * Gives menu cameras a slow random sway. While the camera is enabled, Update adds a scaled entry
 * from a 30-entry offset list to the local rotation, and reRandom moves the index through the list
 * every 3 to 5 seconds. changeCamera hands control to the next idCamera. enable reparents the
 * GameCameraMenu under this object and resets its pose, and subclasses hook MainMovement and
 * InitMovement.
 */
using UnityEngine;
using System.Collections;

public class HeadMovementMenu : MonoBehaviour {
	public int idCamera;

	private ArrayList lstMovimentos;
	private int indice;
	public bool cameraEnable;
	private bool subindoIndice = true;
	private Vector3 firstPosition, firstRotation;
	private float sp=0.01f;
	// Use this for initialization
	void Start () {
		firstPosition = gameObject.transform.localPosition;
		firstRotation = gameObject.transform.localEulerAngles;


		lstMovimentos = new ArrayList ();
		
		for (int i=0; i<15; i++) {
			Vector3 v = Vector3.zero;
			// Integer Random.Range gives -30 to 29, so each component lies between -0.30 and 0.29.
			v.x = Random.Range (-30,30)/100f;
			v.y = Random.Range (-30,30)/100f;
			v.z = Random.Range (-30,30)/100f;
			
			lstMovimentos.Add (v);
		}
		
		// Appending the negated copies makes the whole list sum to zero.
		for (int i=0; i<15; i++) {
			Vector3 v = (Vector3)lstMovimentos [i];
			
			v.x = v.x * -1;
			v.y = v.y * -1;
			v.z = v.z * -1;
			
			lstMovimentos.Add (v);
		}
		indice = 0;
		// Camera 0 starts active without needing a changeCamera call.
		if (idCamera == 0) {
			enable ();
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (cameraEnable) {
			
			MainMovement ();
			
			Vector3 rotationT = (Vector3)lstMovimentos [indice];
			
			gameObject.transform.localEulerAngles = new Vector3 (
				gameObject.transform.localEulerAngles.x + (sp*rotationT.x), 
				gameObject.transform.localEulerAngles.y + (sp*rotationT.y), 
				gameObject.transform.localEulerAngles.z + (sp*rotationT.z));
		}
	}
	
	void reRandom(){
		if (subindoIndice) {
			// The index bounces between the ends of the list: at 29 it stays at 29 and turns
			// downward, so the next steps are 28, 27 and so on.
			subindoIndice = indice + 1 >= lstMovimentos.Count ? false : subindoIndice;
			indice = indice + 1 >= lstMovimentos.Count ? indice : indice + 1;
		} else {
			subindoIndice = indice - 1 < 0 ? true : subindoIndice;
			indice = indice - 1 < 0 ? 0 : indice - 1;
		}

		// Integer bounds return 3, 4 or 5 seconds.
		float r = Random.Range (3, 6);
		Invoke ("reRandom", r);
	}
	
	public void changeCamera() {
		HeadMovementMenu[] lst = FindObjectsOfType<HeadMovementMenu> ();
		// This assumes the ids run from 0 to Length-1; with three cameras, id 2 wraps to 0.
		int id = idCamera + 1 >= lst.Length ? 0 : idCamera + 1;
		for (int i=0; i<lst.Length; i++) {
			if (lst [i].idCamera == idCamera) {
				lst [i].disable ();
			}
			
			if (lst [i].idCamera == id) {
				lst [i].enable ();
			}
		}
		
	}
	
	
	public void enable(){
		cameraEnable = true;
		Invoke ("reRandom", 0.1f);

		
		GameCameraMenu gameCameraMenu = FindObjectOfType<GameCameraMenu>();
		
		// The camera rides at zero local offset, so it follows this object's sway.
		gameCameraMenu.transform.parent = gameObject.transform;
		gameObject.transform.localPosition = firstPosition;
		gameObject.transform.localEulerAngles = firstRotation;
		
		gameCameraMenu.transform.localPosition = Vector3.zero;
		gameCameraMenu.transform.localEulerAngles = Vector3.zero;
		
		InitMovement ();
	}
	public void disable() {
		cameraEnable = false;
		CancelInvoke ("reRandom");
	}
	
	void cameraState(bool enable){
		Camera camera = gameObject.GetComponent<Camera> (); 
		
		if (camera != null) {
			camera.enabled = enable;
			
		}
		Camera[] cameras = gameObject.GetComponentsInChildren<Camera>();
		for (int i=0; i<cameras.Length; i++) {
			cameras[i].enabled = enable;
		}
	}

	protected virtual void MainMovement(){}
	protected virtual void InitMovement(){} 

}

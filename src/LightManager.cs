/*
 * Scales a light flare by aircraft size, then polls every 0.2 s for the GameCamera. Once the
 * camera is found, the flare turns toward it every 0.2 s and, if blinkTime is nonzero, flashes its
 * child renderers.
 */
using UnityEngine;

public class LightManager : MonoBehaviour {

	public float blinkTime;

	public bool isBigFlare;
	private MeshRenderer[] quads;

	public float aircraftSize;
	public bool isFarol;

	private GameCamera gameCam;

	void Start () {

		setFlareBig (aircraftSize);
		InvokeRepeating("findGameCamera",0.2f,0.2f);
	}

	void findGameCamera(){
		gameCam = FindObjectOfType<GameCamera>();

		if(gameCam != null){
			CancelInvoke("findGameCamera");
			InvokeRepeating("lookAt",0.2f,0.2f);
		
			if(isFarol){
				Light light = gameObject.GetComponentInChildren<Light>();
				// Moving the child Light to this object's parent keeps it from turning with the
				// flare in lookAt.
				light.gameObject.transform.parent = gameObject.transform.parent;
			}

			if(blinkTime != 0){
				quads = gameObject.GetComponentsInChildren<MeshRenderer>();
				// The random first delay, between 0 and blinkTime, keeps several lights from
				// flashing in step; each flash lasts 0.1 s before apagar hides the renderers
				// again.
				InvokeRepeating("blink",Random.Range(0.0f,blinkTime),blinkTime);
			}
		}
	}

	void blink(){
		for(int i = 0; i < quads.Length; i++){
			quads[i].gameObject.SetActive(true);
		}
		Invoke("apagar",0.1f);
	}
	void apagar(){
		for(int i = 0; i < quads.Length; i++){
			quads[i].gameObject.SetActive(false);
		}
	}

	void lookAt() {
 
		// This faces back toward the camera (opposite its forward direction) with its up flipped.
		transform.LookAt(transform.position + gameCam.transform.rotation * Vector3.back, gameCam.transform.rotation * -Vector3.up);
	}

	public void setFlareBig(float size){

		aircraftSize = size;
		// Sizes above 15 scale uniformly by 2, so 20 gives (2, 2, 2), while exactly 15 stays at
		// (1, 1, 1).
		isBigFlare = size > 15;
		float factorBigFlare	= 2;
		transform.localScale = new Vector3(isBigFlare ? factorBigFlare : 1,isBigFlare ? factorBigFlare : 1,isBigFlare ? factorBigFlare : 1);
	}
}

/*
 * Spins the ring about y every frame. On the first trigger contact from a helicopter-tagged
 * object, it reports completion, shrinks over 1.9 seconds and is destroyed after 2 seconds.
 */
using UnityEngine;

public class HardcoreRingCheck : MonoBehaviour {
	float rotater;
	
	bool check;
	public MissionController  missionController =null;
	// Use this for initialization
	void Start () {
		rotater = 0.2f;
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0,rotater,0);
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag.Equals ("Helicopter")) {
			if(!check){
				missionController.hardcoreComplete();
				iTween.ScaleTo(gameObject, Vector3.zero,1.9f);
				Destroy (gameObject,2);
				// The flag stops repeated completion calls while the ring is still shrinking.
				check = true;
			}
		}
	}
}

/*
 * Once a second, spawns a missile at the "missileexit" child and tilts it 15 degrees about z. It
 * then tweens the missile linearly over 3 seconds to where the helicopter stood at launch, and
 * destroys both the missile and its marker after 10 seconds.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {

	public GameObject missilObject;
	public MissionController missionController;
	float time;
	public float angleX,angleY, angleZ;
	// Use this for initialization
	void Start () {
		missionController=FindObjectOfType(typeof(MissionController)) as MissionController;
		GameObject temp = GameObject.FindGameObjectWithTag ("Helicopter");

	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// Resetting to 0 drops any overshoot past one second, so shots come slightly less often
		// than once a second.
		if (time >= 1) {
			ejectMissil ();
			time = 0;
		}
	}
	public void ejectMissil(){
	GameObject cache = transform.FindChild ("missileexit").gameObject;
		
		GameObject newMissileTemp = (GameObject)Instantiate (missilObject, cache.transform.position, cache.transform.rotation);

		newMissileTemp.transform.localEulerAngles = new Vector3 (
				newMissileTemp.transform.localEulerAngles.x,
				newMissileTemp.transform.localEulerAngles.y,
				newMissileTemp.transform.localEulerAngles.z +15);



		// The marker takes a snapshot of the position, so the missile does not follow the
		// helicopter's later movement.
		GameObject newMissileTemptarget = (GameObject)Instantiate (missionController.empty,missionController.HelicopterInGame.transform.position,Quaternion.identity);

		
		iTween.MoveTo (newMissileTemp, 	iTween.Hash (
			"position", newMissileTemptarget.transform.position,
			"time", 3f,
			"easeType", iTween.EaseType.linear));
		
		Destroy(newMissileTemp, 10);
		Destroy(newMissileTemptarget, 10);
	}
}

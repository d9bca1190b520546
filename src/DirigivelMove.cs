/*
 * Flies the object back and forth between randomly chosen rescue points from the
 * MissionController, moving only in x and z with a linear iTween leg lasting 140 to 180 seconds.
 * When a leg ends, the coroutine starts the next leg unless cancelall is set. Each frame, Update
 * turns the object toward the current target and zeroes the rigidbody's motion when the object is
 * below 20 units above the stored height v.
 */
using UnityEngine;
using System.Collections;

public class DirigivelMove : MonoBehaviour {
	float legTime;
	MissionController missionController;
	Vector3 target;
	public bool cancelall;
	bool executar = false;
	Vector3 v;
	void Start () {
		missionController = GameObject.Find ("MissionController").GetComponent<MissionController> ();
		StartCoroutine (Mover ());
	}


	IEnumerator Mover(){
		// RescuePoints must be non-empty; the integer Random.Range excludes its upper bound, so
		// every index is valid.
		target = missionController.RescuePoints [Random.Range (0, missionController.RescuePoints.Length)].transform.position;

		legTime = Random.Range (140f, 180f);

		iTween.MoveTo (gameObject, iTween.Hash ("x", target.x, "z", target.z, "time", legTime, "easetype", iTween.EaseType.linear));

		// Waiting exactly legTime lets the next leg begin as the tween finishes.
		yield return new WaitForSeconds(legTime);

		if (!cancelall) {
			StartCoroutine(Mover());
		} else {
			StopCoroutine(Mover());
		}
	
	}
	void Update () {
		if (!cancelall) {
			// Using the object's own y for the target keeps the turn in the horizontal plane.
			Quaternion newRotation = Quaternion.LookRotation (new Vector3 (target.x, gameObject.transform.position.y, target.z) 
			                                                  - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, newRotation, Time.deltaTime * 1f);

		
			RaycastHit hit;
		
			if(executar){
				if (Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.up), out hit, 1000)) {
					v = transform.localPosition;
					v.y = hit.point.y;
				
				}
			}
			if(transform.position.y < v.y + 20){
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			}
			executar = false;
		}
	}
}

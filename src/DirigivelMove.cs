using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the airship between randomly chosen rescue points, changing only x and z so its height
/// stays under physics control.
/// </summary>
public class DirigivelMove : MonoBehaviour {
	float random;
	MissionController missionController;
	Vector3 points;
	public bool cancelall;
	bool executar = false;
	Vector3 v;
	void Start () {
		missionController = GameObject.Find ("MissionController").GetComponent<MissionController> ();
		StartCoroutine (Mover ());
	}


	IEnumerator Mover(){
		// RescuePoints must not be empty; the int overload of Random.Range excludes the max, so
		// every index is valid.
		points = missionController.RescuePoints [Random.Range (0, missionController.RescuePoints.Length)].transform.position;

		random = Random.Range (140f, 180f);

		iTween.MoveTo (gameObject, iTween.Hash ("x", points.x, "z", points.z, "time", random, "easetype", iTween.EaseType.linear));

		// The wait equals the tween time, so the next leg starts as this one ends.
		yield return new WaitForSeconds(random);

		if (!cancelall) {
			StartCoroutine(Mover());
		} else {
			StopCoroutine(Mover());
		}
	
	}
	void Update () {
		if (!cancelall) {
			// The target uses the airship's own height, so it only turns to face the point and
			// never pitches.
			Quaternion newRotation = Quaternion.LookRotation (new Vector3 (points.x, gameObject.transform.position.y, points.z) 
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

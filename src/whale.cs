using UnityEngine;
using System.Collections;

public class whale : MonoBehaviour {

	public GameObject path;
	private bool cancelall;
	private float legTime;
	private Vector3 target;
	private GameObject[] vectorpath = new GameObject[10];
	
	#region MonoBehaviour
	
	/// <summary>
	/// The whale first jumps 10–100 units in x and 20–40 in z, both on the same side. It then
	/// places ten waypoints 20–40 units along both x and z from that new spot, each on a diagonal
	/// side of its own.
	/// </summary>
	void Start () {
		if (Random.Range(0,2)==0) {
			transform.position = new Vector3 (transform.position.x+Random.Range(-100f,-10f),transform.position.y,transform.position.z+Random.Range(-40f,-20f));
		} else {
			transform.position = new Vector3 (transform.position.x+Random.Range(10f,100f),transform.position.y,transform.position.z+Random.Range(20f,40f));
		}
		for (int i=0; i<10; i++) {
			if (Random.Range(0,2)==0) {
				vectorpath[i] = (GameObject)Instantiate(path,new Vector3 (transform.position.x+Random.Range(-40f,-20f),transform.position.y,transform.position.z+Random.Range(-40f,-20f)),Quaternion.identity);
			} else {
				vectorpath[i] = (GameObject)Instantiate(path,new Vector3 (transform.position.x+Random.Range(20f,40f),transform.position.y,transform.position.z+Random.Range(20f,40f)),Quaternion.identity);
			}
			vectorpath[i].SetActive(true);
		}
		StartCoroutine (Mover ());
	}
	
	/// <summary>
	/// Each leg goes to a random waypoint, which may be the same as the last one. It moves linearly
	/// in x and z only over 8–13 s, keeping its height. A new leg starts after that time unless
	/// cancelall is set.
	/// </summary>
	IEnumerator Mover() {
		target = vectorpath[Random.Range(0,vectorpath.Length)].transform.position;
		legTime = Random.Range (8f,13f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", target.x,"z", target.z, "time", legTime,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (legTime);
		if (!cancelall) {
			StartCoroutine (Mover ());
		} else {
			StopCoroutine (Mover ());
		}
	}
	
	void Update () {
		if (!cancelall) {
			// The whale turns toward the target at its own height, and the deltaTime/2 factor
			// makes the turn ease in gradually.
			Quaternion rot = Quaternion.LookRotation(new Vector3 (target.x,this.gameObject.transform.position.y,target.z) - transform.position); 
			transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime / 2);
		}
	}
	
	#endregion
	
}

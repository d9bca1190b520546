/*
 * Player missile: its collider turns on after 2 s, and one push comes after 0.20 to 0.39 s. It is
 * removed after 10 s, or 0.2 s after its first hit spawns the explosion.
 */
using UnityEngine;

public class MissilScript : MonoBehaviour {

	private BoxCollider colider;

	public  GameObject explosion;

	void Start () {
		colider = gameObject.GetComponent<BoxCollider>();
		Invoke("turnColiderOn",2);
		// Random.Range(0,20) on ints returns 0 to 19, so the delay spans 0.20 to 0.39 s.
		Invoke("velocity",0.2f + Random.Range(0,20)/100f);
		Invoke("stopMissil",10);
	}

	void turnColiderOn(){
		colider.enabled = true;
	}

	void velocity(){

		GetComponent<AudioSource>().Play();
		float fix =  transform.forward.z >= 0? 1:-1;

		// fix squared is 1, so the push is 1,000,000 along local x; the y and z terms are 0.
		Vector3 force2 = new Vector3(  fix*1000000 *fix ,
		                  Vector3.right.y *(transform.right * 1000000).y,
		                 Vector3.right.z *(transform.right * 1000000).z);

		GetComponent<Rigidbody>().AddRelativeForce (force2);
	}

	void stopForce(){

		CancelInvoke ("velocity");
	}

	void stopMissil(){
		Destroy(this.gameObject);
	}

	void OnCollisionEnter	(Collision collision) {
		// Only the first hit explodes; further collisions within the 0.2 s delay do nothing.
		if (IsInvoking ("destruir"))
			return;
		Instantiate(explosion, transform.position, transform.rotation);

		Invoke ("destruir",0.2f);
	}

	void destruir(){
		Destroy(this.gameObject);
	}
}

/*
 * Every speed seconds, turns this object by a random 0 to 360 degree angle on each enabled axis.
 */
using UnityEngine;

public class RotateRain : MonoBehaviour {

	public bool x;
	public bool y;
	public bool z;

	public float speed = 0.2f;

	void Start(){

		// Speed is read once here, as both the first delay and the repeat interval in seconds.
		InvokeRepeating("rodar", speed, speed);

	}

	private void rodar(){

		transform.Rotate(new Vector3( (x) ? Random.Range(0f, 360f) : 0f ,  (y) ? Random.Range(0f, 360f) : 0f, (z)? Random.Range(0f, 360f) : 0f));



	}

}

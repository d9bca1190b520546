/*
 * Shows btnEject while this collider is inside a trigger tagged "FireArea", and hides it on
 * leaving.
 */
using UnityEngine;

public class FireSystem : MonoBehaviour {
	public GameObject btnEject;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag.Equals("FireArea")) {
			Debug.Log("entrou");
			btnEject.gameObject.SetActive(true);
		}

	}
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag.Equals("FireArea")) {
			btnEject.gameObject.SetActive(false);
		}
		
	}

}

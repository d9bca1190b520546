/*
 * Also runs in the editor. Ticking executar once casts a ray down up to 1000 units, sets local y
 * to the hit's world height minus 800, then clears the flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathRaycast : MonoBehaviour {
	public bool executar = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (executar){
			RaycastHit hit;
			if (Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.up), out hit, 1000)) {
				Debug.Log (gameObject.name+" HIT: " + hit.transform.gameObject.name+" y: "+hit.point.y);
				Vector3 newPosition = transform.localPosition;
				newPosition.y = hit.point.y-800f;
				transform.localPosition = newPosition;
			}
			executar = false;
		}
	}
}

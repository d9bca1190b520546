/*
 * Handles trigger entries on this object, testing whether the entering collider is tagged "Rope".
 */
using UnityEngine;

public class ConectObject : MonoBehaviour {

	void OnTriggerEnter (Collider col){
    
      if (col.gameObject.tag == ("Rope")) {
	  }
	  
	}
}

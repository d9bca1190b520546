/*
 * Does nothing: both of its Unity hooks have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class AltimeterScript : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}

}

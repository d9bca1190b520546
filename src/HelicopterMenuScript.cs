using UnityEngine;

/// <summary>
/// Only holds cubeHelicopter for the Inspector. Start and Update are empty.
/// </summary>
public class HelicopterMenuScript : MonoBehaviour {

    public GameObject cubeHelicopter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

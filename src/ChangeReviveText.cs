using UnityEngine;

/// <summary>
/// Attached component whose Start and Update callbacks are empty.
/// </summary>
public class ChangeReviveText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

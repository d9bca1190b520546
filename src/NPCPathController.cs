using UnityEngine;

/// <summary>
/// Has no behaviour yet; adding it to an object changes nothing.
/// </summary>
public class NPCPathController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

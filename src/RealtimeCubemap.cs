using UnityEngine;

/// <summary>
/// Has no behaviour yet; adding it does nothing at runtime.
/// </summary>
public class RealtimeCubemap : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

}

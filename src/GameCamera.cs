using UnityEngine;

public class GameCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

}

using UnityEngine;

public class FireButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires every MisselFiring in the scene at once; does nothing if there are none.
	/// </summary>
	public void onclick(){
		MisselFiring[] tempObjec = FindObjectsOfType<MisselFiring>();
		for (int i=0; i<tempObjec.Length; i++) {
			tempObjec[i].fire();
		}
	}
}

/*
 * Each frame, rotates this object about y and mainRotorCenter about z in proportion to the
 * chopper's PropellerRPM, unless the mission has failed. Every 0.1 seconds, updatePas cross-fades
 * each child RotorScript's fast and slow blade materials using the last read rpm.
 */
using UnityEngine;

public class RotorManager : MonoBehaviour {
	RotorScript[] lst;
	ChopperController chopper;
	public GameObject mainRotorCenter;
	MissionController mission;
	float rpm;


	// Use this for initialization
	void Start () {
		mission = FindObjectOfType<MissionController>();
		lst = GetComponentsInChildren<RotorScript>();
		chopper = FindObjectOfType<ChopperController>();
		InvokeRepeating ("updatePas", 0.1f, 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		// With no chopper, nothing spins and rpm keeps its last value, which starts at 0.
		if (chopper == null)
			return;
		if (!mission.isFailed) {
			var inverseFactor = 0.01f;
			rpm = chopper.PropellerRPM;
			// The step is in degrees: 100 rpm at 0.02 seconds per frame gives 40 degrees.
			var rs = rpm * Time.deltaTime  * 20;
			transform.Rotate (0, rs, 0);
			mainRotorCenter.transform.Rotate (0, 0, rs);
		}
	}

	void updatePas(){
		
		var propertyName = RotorScript.propertyName;
		for (var i = 0; i < lst.Length; i++)
		{
			var mainColorF = lst[i].fast.materials[0].GetColor(propertyName);
			var stripeColorF = lst[i].fast.materials[1].GetColor(propertyName);
			// This equals rpm/100. At rpm 50, fast alpha is 0.25 and slow alpha is
			// Lerp(1,0,0.5)=0.5. Lerp clamps its input, so slow blades vanish at 100 rpm or more.
			var alphaVal = rpm * 2.55f / 255.0f;
			mainColorF.a = alphaVal / 2.0f; stripeColorF.a = mainColorF.a;
			lst[i].fast.materials[0].SetColor(propertyName, mainColorF);
			lst[i].fast.materials[1].SetColor(propertyName, stripeColorF);
			
			var mainColorS = lst[i].slow.materials[0].GetColor(propertyName);
			var stripeColorS = lst[i].slow.materials[1].GetColor(propertyName);
			mainColorS.a = Mathf.Lerp(1.0f, 0.0f, alphaVal);
			stripeColorS.a = mainColorS.a;
			lst[i].slow.materials[0].SetColor(propertyName, mainColorS);
			lst[i].slow.materials[1].SetColor(propertyName, stripeColorS);
		}
	}

}

/*
 * A fast-blade-only variant: Start tints both materials' _TintColor at 40% of the set colors.
 * Because the multiplication also scales alpha, the tint comes out more transparent. canPiscar
 * runs the same blink loop as RotorScript on the single renderer.
 */
using UnityEngine;

public class RotorScript2 : MonoBehaviour {
	public float factor = 1f;
	public MeshRenderer fast;
	public Color mainColor;
	public Color stripeColor;
	bool can;

	void Start(){
		fast.materials[0].SetColor ("_TintColor", mainColor*0.4f);
		fast.materials[1].SetColor ("_TintColor", stripeColor*0.4f);
	}
	void piscar(){
	
		fast.enabled = false;
		
		Invoke ("volta", 0.05f);
	}
	
	void volta(){
	
		fast.enabled = true;
		
		if (can) {
			Invoke ("piscar", Random.Range (0.5f, 3f));
		}
	}
	
	/// <summary>
	/// A blink already scheduled still runs once after this turns off.
	/// </summary>
	public void canPiscar(bool status){
		if (status) {
			can= true;
			Invoke ("piscar", Random.Range (0.5f, 3f));
		} else {
			
			fast.enabled = true;
			can = false;
		}
	}
}

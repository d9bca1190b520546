/*
 * Holds a rotor's slow and fast blade renderers, each with main and stripe materials, and sets
 * their colors with alpha 0.65 and 0.55 at Start. canPiscar(true) starts a blink loop: piscar
 * hides both renderers and volta restores them 0.05 seconds later. The next blink comes 0.5 to 3
 * seconds afterwards while can stays true.
 */
using UnityEngine;

public class RotorScript : MonoBehaviour {
	public float factor = 1f;
	public MeshRenderer slow;
	public MeshRenderer fast;
	public Color mainColor;
	public Color stripeColor;
	bool can;
	/// <summary>
	/// RotorManager reads this name to fade the same materials.
	/// </summary>
	public static string propertyName = "_Color";
	
	void Start(){
		ChangeColor ();	
	}

	public void ChangeColor() {
		mainColor.a = 0.65f;
		stripeColor.a = 0.55f;
		slow.materials[0].SetColor(propertyName, mainColor);
		slow.materials[1].SetColor(propertyName, stripeColor);
		fast.materials[0].SetColor(propertyName, mainColor);
		fast.materials[1].SetColor(propertyName, stripeColor);
	}

	void piscar(){
		slow.enabled = false;
		fast.enabled = false;

		Invoke ("volta", 0.05f);
	}

	void volta(){
		slow.enabled = true;
		fast.enabled = true;

		if (can) {
			Invoke ("piscar", Random.Range (0.5f, 3f));
		}
	}

	/// <summary>
	/// Turning the loop off does not cancel a blink already scheduled, so it fires once more and
	/// volta then stops the loop.
	/// </summary>
	public void canPiscar(bool status){
		if (status) {
			can= true;
			Invoke ("piscar", Random.Range (0.5f, 3f));
		} else {
			slow.enabled = true;
			fast.enabled = true;
			can = false;
		}
	}
}

/*
 * A spinning parachute ring that counts how long the helicopter stays inside it. Entering starts a
 * coroutine that adds 0.1 to contador every 0.1 seconds and shows the value on the HUD parachute
 * slider; leaving ends the chain after its current wait. The count is never reset, so time adds up
 * over repeated visits. Once it reaches 6, the slider hides, MissionController.ParachuteComplete
 * is called and the ring is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ringParachuteCheck : MonoBehaviour {
	
	private MissionController missionController;
	private HudCanvasScript hudCanvasScript;
	private float contador;
	private bool entrou;   // para salvar o estado de entrada do colider
	private float rotater;  // usado para movimentar os anés do paraquedas no centro de controle

	void Start() {
		missionController = GameObject.FindObjectOfType<MissionController>();
		hudCanvasScript = Object.FindObjectOfType<HudCanvasScript> ();
		rotater = 0.2f;
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Helicopter") {
			hudCanvasScript.sliderParachute.gameObject.SetActive(true);		
			// Stops any chain still running, so re-entering never runs two counters at once.
			StopAllCoroutines ();
			StartCoroutine (entrouConta ());
			entrou = true;
		} 
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Helicopter") {
			entrou = false;
		}
	}

	IEnumerator entrouConta() {

		contador = contador + 0.1f;
		hudCanvasScript.sliderParachute.GetComponent<Slider>().value = contador;
		Debug.Log ("Tempo"+contador);

		yield return new WaitForSeconds (0.1f);
		if (contador < 6) {
			if (entrou) {  // so repete se ainda estiver dentro do colider
				StartCoroutine (entrouConta ());
			}	
		} else {
			hudCanvasScript.sliderParachute.gameObject.SetActive(false);
			missionController.ParachuteComplete(this.gameObject);
			Destroy (gameObject, 0.1f);
			 StopCoroutine (entrouConta()); 
		}

	}

	void Update() {
		transform.Rotate(0, rotater, 0);
	}
}

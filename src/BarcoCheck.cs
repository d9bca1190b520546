using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BarcoCheck : MonoBehaviour {

    MissionController missionController;
    HudCanvasScript hudCanvasScript;

    float contador;
    bool entrou;
	// Use this for initialization
	void Start () {
        missionController = FindObjectOfType<MissionController>();
        hudCanvasScript = FindObjectOfType<HudCanvasScript>();
        // Only spawned clones are moved: 30 to 100 units to a random side on x and 0 to 100 on z.
        // An object placed in the scene keeps its position.
        if(gameObject.name == "Barco(Clone)")
        {
            if (Random.Range(0, 2) == 0)
            {
                transform.position = new Vector3(transform.position.x + Random.Range(30f, 100f), transform.position.y, transform.position.z + Random.Range(0f, 100f));
            }
            else
            {
                transform.position = new Vector3(transform.position.x + Random.Range(-100f, -30f), transform.position.y, transform.position.z + Random.Range(0f, 100f));
            }
        }
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Helicopter") {
		    hudCanvasScript.sliderFollow.gameObject.SetActive(true);
			// One chain at a time: a chain still waiting from an earlier entry is stopped.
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
	IEnumerator entrouConta()
	{

        // One chain adds 0.1 every 0.1 s, so from zero it needs 61 steps (about 6 s) to reach 6:
        // float rounding leaves 5.9999967 after 60. The slider's maxValue bounds what the bar shows.
        contador = contador + 0.1f;
        hudCanvasScript.sliderFollow.GetComponent<Slider>().value = contador;
		yield return new WaitForSeconds (0.1f);
		if (contador < 6f) {
		    if (entrou)
		    {
		        StartCoroutine(entrouConta());
		    }
		} else {
            hudCanvasScript.sliderFollow.gameObject.SetActive(false);
            // The helipad is requested before this object is destroyed.
            missionController.GerateHelipad();
		    Destroy(gameObject);
            StopCoroutine(entrouConta());
		}
	}
}

/*
 * Fills barMission while the helicopter hovers in this trigger. Once the count reaches 6, it hides
 * the bar, asks MissionController for a helipad and removes this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class CarCheck : MonoBehaviour {

    public GameObject barMission;
    public MissionController missionController;

    /// <summary>
    /// Not reset on exit, so leaving and coming back carries on from the value already reached.
    /// </summary>
    float contador;
    bool entrou;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            barMission.gameObject.SetActive(true);
            // One chain at a time: a chain still waiting from an earlier entry is stopped.
            StopAllCoroutines();
            StartCoroutine(entrouConta());
            entrou = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            entrou = false;
        }
    }
	IEnumerator entrouConta()
	{
	    
        contador = contador + 0.1f;
        barMission.GetComponent<Slider>().value = contador;
		yield return new WaitForSeconds (0.1f);
		// When the helicopter has left, no next step is started and the count simply stops.
		if (contador < 6f)
		{
            if (entrou)
            {
                StartCoroutine(entrouConta());
            }
		}
		else
		{
            barMission.gameObject.SetActive(false);
			missionController.GerateHelipad ();
			Destroy (gameObject, 0.1f);
			StopCoroutine (entrouConta ());
		}
	}
}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Hover target. Staying in the trigger fills barMission to 6 in steps of 0.1, then requests the
/// helipad.
/// </summary>
public class CarCheck : MonoBehaviour {

    public GameObject barMission;
    public MissionController missionController;

    float contador;
    bool entrou;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            barMission.gameObject.SetActive(true);
            StartCoroutine(entrouConta());
            // entrou is only ever set. The count keeps running after the helicopter leaves, and
            // each entry adds another chain.
            entrou = true;
        }
    }
	IEnumerator entrouConta()
	{
	    
        contador = contador + 0.1f;
        barMission.GetComponent<Slider>().value = contador;
		yield return new WaitForSeconds (0.1f);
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
			// The bar is hidden and the helipad requested before this object goes away 0.1 s
			// later.
			Destroy (gameObject, 0.1f);
			StopCoroutine (entrouConta ());
		}
	}
}

/*
 * Sinks this object once the helicopter first enters its trigger, revealing boats and missiles on
 * the way.
 */
using UnityEngine;
using System.Collections;

public class BuyRescuePack : MonoBehaviour {


    public GameObject missiles, boats;
    bool enterColision;
    int contador;


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Helicopter" && !enterColision)
        {
            gameObject.GetComponent<Collider>().enabled = false;
            StartCoroutine(StartSink());
            enterColision = true;
        }
    }

    

	IEnumerator StartSink()
	{
        // Timeline from entry: boats appear and the 15 s tilt starts at 3 s, missiles appear at 9
        // s, the 200-unit linear sink runs from 18 s to 33 s, and then the object is removed.
        yield return new WaitForSeconds(3f);
        boats.gameObject.SetActive(true);
        iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", 15, "easeType", "spring"));
		yield return new WaitForSeconds(6f);
        missiles.gameObject.SetActive(true);
		yield return new WaitForSeconds(9f);
        iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y - 200, "time", 15, "easeType", "linear"));
		yield return new WaitForSeconds(15f);
		Destroy(gameObject, 0.1f);
		StopCoroutine(StartSink());
	}
}

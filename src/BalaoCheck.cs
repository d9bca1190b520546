/*
 * Turns the first missile hit on this trigger into a timed destruction sequence. The hit removes a
 * sign object and starts an explosion coroutine that restarts itself; after ten bursts it hands
 * over to a falling stage. The falling stage in turn starts the final stage, which reports
 * completion to missionController and removes the object.
 */
using UnityEngine;
using System.Collections;

public class BalaoCheck : MonoBehaviour {
    public GameObject Explosion, undostopableFire;
    /// <summary>
    /// Counts the bursts fired so far; the tenth call finds contador equal to 10 and moves on to
    /// the fall, so exactly ten bursts are spawned.
    /// </summary>
    int contador;
    bool enterColision;

    public MissionController missionController;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Missil" && !enterColision)
        {
            if (GameObject.Find("GeoSign(Clone)") != null)
            {
                Destroy(GameObject.Find("GeoSign(Clone)").gameObject);
            }
            // With the collider off and enterColision set, a second missile cannot start a second
            // chain.
            gameObject.GetComponent<Collider>().enabled = false;
            StartCoroutine(StartExplosionn());
            enterColision = true;
        }
    }
	IEnumerator StartExplosionn()
	{
	    contador++;
        GameObject newexp = Instantiate(Explosion, new Vector3(transform.position.x + Random.Range(-10f, 10f), transform.position.y + Random.Range(-10f, 10f), transform.position.z + Random.Range(-10f, 10f)), Quaternion.identity) as GameObject;
		yield return new WaitForSeconds(Random.Range(0.3f,1f));
		if (contador < 10) {
		    StartCoroutine(StartExplosionn());
		}
		else {
		    StartCoroutine(StartFall());
		    StopCoroutine(StartExplosionn());
		}
	}
	IEnumerator StartFall() {
        iTween.RotateTo(gameObject, iTween.Hash("x", 50f, "time", 4, "easeType", "linear"));
	    yield return new WaitForSeconds(2f);
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
	    yield return new WaitForSeconds(1f);
        GameObject newexp = Instantiate(undostopableFire, transform.position, Quaternion.identity) as GameObject;
	    newexp.transform.parent = gameObject.transform;
        StartCoroutine(StartDestroy());
	    StopCoroutine(StartFall());
	}
	IEnumerator StartDestroy()
	{
	    yield return new WaitForSeconds(7f);
        missionController.BuildComplete();
		Destroy(gameObject, 20f);
		StopCoroutine(StartDestroy());
	}
}

/*
 * Brings down a building hit by a missile. The first hit removes the sign object and runs thirty
 * large explosions around the building, then a tilt-and-drop stage with a big fire below it, and
 * finally reports completion to MissionController. Each stage is a coroutine that starts the next,
 * and the explosion stage restarts itself until its count is reached.
 */
using UnityEngine;
using System.Collections;

public class BuildCheck : MonoBehaviour {
    public GameObject Explosion, undostopableFire;
    int contador;
    bool enterColision;

    private MissionController missionController;

    // Use this for initialization
    void Start () {
        missionController = FindObjectOfType<MissionController>();
    }
    
	void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Missil" && !enterColision )
        {
            gameObject.GetComponent<Collider>().enabled = false;
            Destroy(GameObject.Find("Sign(Clone)").gameObject);
            StartCoroutine(StartExplosionn());
            enterColision = true;
        }
    }
	IEnumerator StartExplosionn()
	{
	    contador++;
        // Picks a side at random: Random.Range(0, 2) returns 0 or 1, placing the burst 40–50 units
        // out on +x/+z or on −x/−z, and anywhere within 150 units vertically.
        if (Random.Range(0, 2) == 0)
        {
            GameObject newexp = Instantiate(Explosion, new Vector3(transform.position.x + Random.Range(40f, 50f), transform.position.y + Random.Range(-150f, 150f), transform.position.z + Random.Range(40f, 50f)), Quaternion.identity) as GameObject;
            // The int overload of Random.Range gives sizes from 70 to 99.
            newexp.GetComponent<ParticleSystem>().startSize = Random.Range(70, 100);
        }
        else
        {
            GameObject newexp = Instantiate(Explosion, new Vector3(transform.position.x + Random.Range(-40f, -50f), transform.position.y + Random.Range(-150f, 150f), transform.position.z + Random.Range(-40f, -50f)), Quaternion.identity) as GameObject;
            newexp.GetComponent<ParticleSystem>().startSize = Random.Range(70, 100);
        }
		yield return new WaitForSeconds(Random.Range(0.15f,0.25f));
		// Thirty bursts at 0.15–0.25 s each take roughly 4.5 to 7.5 s before the fall begins.
		if (contador < 30) {
		    StartCoroutine(StartExplosionn());
		}
		else
		{
		    StartCoroutine(StartFall());
		    StopCoroutine(StartExplosionn());
		}
	}
	
	IEnumerator StartFall() {
        iTween.RotateTo(gameObject, iTween.Hash("x", 30f, "time", 4, "easeType", "linear"));
	    yield return new WaitForSeconds(2f);
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GameObject newexp = Instantiate(undostopableFire, new Vector3(transform.position.x, transform.position.y -10, transform.position.z), Quaternion.identity) as GameObject;
        newexp.GetComponent<ParticleSystem>().startSize = 300;
	    yield return new WaitForSeconds(1f);
        StartCoroutine(StartDestroy());
	    StopCoroutine(StartFall());
	}
	IEnumerator StartDestroy()
	{
	    yield return new WaitForSeconds(7f);
        missionController.BuildComplete();
		Destroy(gameObject, 0.2f);
		StopCoroutine(StartDestroy());
	}
}

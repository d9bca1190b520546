/*
 * Runs a blimp's damage sequence once the helicopter first touches its trigger, and until then
 * reports the blimp's position to missionController once a second. Each explosion step plays a
 * random clip, spawns a burst at a random offset and restarts itself. After ten steps StartFall
 * tips the blimp, lets it drop, swaps to a looping fire sound, attaches fire and enables
 * dirigivel2's collider. It then opens the HUD water task, messages the player and sets done,
 * which halts the position reports.
 */
using UnityEngine;
using System.Collections;

public class BlimpTourExplode : MonoBehaviour {
    public GameObject Explosion, undostopableFire;
    int contador;
    public AudioClip[] explosionaudio;
    public AudioClip fireaudio;
    AudioSource audio;
    public GameObject dirigivel2;
    bool stopall;
    /// <summary>
    /// Set on the first helicopter entry, so later entries start no second chain.
    /// </summary>
    bool oneFtime;
    bool done;
    MissionController missionController;
    HudCanvasScript hudCanvasScript;

    void OnTriggerEnter(Collider other) {
		    if (other.gameObject.tag == "Helicopter" && !oneFtime) {
                StartCoroutine(StartExplosionn());
                oneFtime = true;
            }
    }

    void Start()
    {
        missionController = FindObjectOfType<MissionController>();
        hudCanvasScript = FindObjectOfType<HudCanvasScript>();
        audio = GetComponent<AudioSource>();
        InvokeRepeating("Atualizarpontoslider",1,1);
    }

    void Atualizarpontoslider()
    {
        if (!done)
        {
            missionController.finalpointDist = transform.position;
        }
    }

	IEnumerator StartExplosionn()
	{
        // stopall is set when the fall begins, so a step still queued after that point does
        // nothing.
        if (!stopall)
        {
            audio.clip = explosionaudio[Random.Range(0, explosionaudio.Length)];
            audio.Play();
            contador++;
        GameObject newexp = Instantiate(Explosion, new Vector3(transform.position.x + Random.Range(-10f, 10f), transform.position.y + Random.Range(-10f, 10f), transform.position.z + Random.Range(-10f, 10f)), Quaternion.identity) as GameObject;
            yield return new WaitForSeconds(Random.Range(0.3f, 1f));
            // Runs after the wait, so each burst lives for that wait plus 0.5 s, between 0.8 and
            // 1.5 s.
            Destroy(newexp,0.5f);
            if (contador < 10)
            {
                StartCoroutine(StartExplosionn());
            }
            else
            {
                if (!stopall)
                {
                    StartCoroutine(StartFall());
                }
                StopCoroutine(StartExplosionn());
            }

        }
	}
	IEnumerator StartFall() {
        stopall = true;
        GetComponent<DirigivelMove>().cancelall = true;
        iTween.RotateTo(gameObject, iTween.Hash("x", 50f, "time", 4, "easeType", "linear"));
	    yield return new WaitForSeconds(2f);
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        audio.Stop();
        audio.clip = fireaudio;
        audio.Play();
        audio.loop = true;
	    yield return new WaitForSeconds(1f);
        GetComponent<iTween>().isRunning = false;
        GameObject newexp = Instantiate(undostopableFire, transform.position, Quaternion.identity) as GameObject;
	    newexp.transform.parent = gameObject.transform;
        dirigivel2.GetComponent<Collider>().enabled = true;

        hudCanvasScript.sliderFireToComplete.SetActive(true);
        hudCanvasScript.WaterPipe();
        missionController.sendMessageToUser("Oh no... the blimp is damaged! Get water on the ocean to extinguish the fire!");
        done = true;
        CancelInvoke("Atualizarpontoslider");
	    StopCoroutine(StartFall());
	}

}

/*
 * Drives a spawned car round the ways waypoints, 950 units below them, until cancelall is set.
 * Mover tweens the car to one waypoint over a random 1–2 s and then restarts itself for the next;
 * Update meanwhile turns the car toward the current target.
 */
using UnityEngine;
using System.Collections;

public class CarMoviment : MonoBehaviour {
   
    float legTime;
    public GameObject[] ways;
	public GameObject car;
    Vector3 target;
    public bool cancelall;
	int contador;

    GameObject newcar;
	// Use this for initialization
    bool executar;
    Vector3 v;
	void Start () {
	    newcar = Instantiate(car, new Vector3(ways[0].transform.position.x, ways[0].transform.position.y - 950, ways[0].transform.position.z), Quaternion.identity) as GameObject;
        newcar.SetActive(true);
        StartCoroutine(Mover());
	}
	
	// Update is called once per frame
	 void Update () {
	    if (!cancelall)
	    {
	        Quaternion rotationAmount = Quaternion.LookRotation(new Vector3(target.x, newcar.transform.position.y, target.z) - newcar.transform.position);
            // Yaw follows the flat direction to the target while x stays at 270°, closing about
            // Time.deltaTime of the remaining turn each frame.
            newcar.transform.rotation = Quaternion.Slerp(newcar.transform.rotation, Quaternion.Euler(270f, rotationAmount.eulerAngles.y, rotationAmount.eulerAngles.z), Time.deltaTime * 1f);
	    }
    }
    private System.Collections.IEnumerator Mover()
    {
        target = ways[contador].transform.position;

        // Leg time is drawn anew for each leg, so the car's speed varies from leg to leg.
        legTime = Random.Range(1f, 2f);

        iTween.MoveTo(newcar, iTween.Hash("x", target.x, "y", target.y - 950, "z", target.z, "time", legTime, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(legTime);
		if (!cancelall) {
						// After the last of ways the car goes round again from the first.
						contador = (contador + 1) % ways.Length;
						StartCoroutine (Mover ());
				} else {
			StopCoroutine(Mover());
        }
    }
}

/*
 * Punches the object's scale every second, indefinitely, by restarting the coroutine after each
 * wait.
 */
using UnityEngine;
using System.Collections;

public class PointPulse : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Pulse());
    }

    IEnumerator Pulse()
    {
        iTween.PunchScale(gameObject, new Vector3(250, 250, 250), 2);
        yield return new WaitForSeconds(1);
        StartCoroutine(Pulse());
    }
}

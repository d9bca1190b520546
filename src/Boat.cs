/*
 * Floats the object on sine waves of game time, bobbing 0.2 units around its starting height and
 * rolling about its z axis.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
    private float orgY;
    private float waveSpeed = 1;
    private float moveDis = 0.2f;

    void Start()
    {
        orgY = transform.position.y;
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, orgY + moveDis * Mathf.Sin(Time.time * waveSpeed), transform.position.z);
        // The roll swings up to 3 degrees either way, 1.5 radians out of phase with the bob.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 3 * Mathf.Sin(Time.time * waveSpeed + 1.5f));
    }
}

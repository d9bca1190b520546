/*
 * Drifts the object along its local backward axis at a fifth of speed. Every 80 seconds it returns
 * the object to its start and switches the first enabled HeadMovementMenu camera.
 */
using UnityEngine;

public class MoveFoward : MonoBehaviour
{

    Vector3 firstPosition;
    public float speed = 1f;

    void Start()
    {
        firstPosition = transform.localPosition;
        InvokeRepeating("reposition", 80, 80);
    }

    void Update()
    {
        // At the default speed of 1 this is 0.2 units per second.
        transform.Translate(-Vector3.forward * Time.deltaTime * speed / 5, Space.Self);
    }

    void reposition()
    {
        gameObject.transform.localPosition = firstPosition;
        HeadMovementMenu[] cameras = FindObjectsOfType<HeadMovementMenu>();
        for (int i = 0; i < cameras.Length; i++)
        {
            if (cameras[i].cameraEnable)
            {
                cameras[i].changeCamera();
                break;
            }
        }
    }
}

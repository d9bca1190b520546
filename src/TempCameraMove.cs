/*
 * Flies this object from the keyboard. W, S, A and D move it along its own axes at speed units per
 * second. The up and down arrows pitch it about its own x axis, and the left and right arrows turn
 * it about the world vertical axis, at rotateSpeed degrees per second.
 */
using UnityEngine;

public class TempCameraMove : MonoBehaviour
{
    public float speed = 200.0f;
    public float rotateSpeed = 40.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("w")) transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
        if (Input.GetKey("s")) transform.Translate(Vector3.back * speed * Time.deltaTime, Space.Self);
        if (Input.GetKey("a")) transform.Translate(Vector3.left * speed * Time.deltaTime, Space.Self);
        if (Input.GetKey("d")) transform.Translate(Vector3.right * speed * Time.deltaTime, Space.Self);

        if (Input.GetKey(KeyCode.UpArrow)) transform.Rotate(Vector3.left * rotateSpeed * Time.deltaTime, Space.Self);
        if (Input.GetKey(KeyCode.DownArrow)) transform.Rotate(Vector3.right * rotateSpeed * Time.deltaTime, Space.Self);
        // Turning about the world up axis, not the local one, means left and right turns add no
        // roll after pitching.
        if (Input.GetKey(KeyCode.LeftArrow)) transform.Rotate(Vector3.down * rotateSpeed * Time.deltaTime, Space.World);
        if (Input.GetKey(KeyCode.RightArrow)) transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime, Space.World);
    }
}

using UnityEngine;

/// <summary>
/// The cow that circles the storm: it turns around target about world up every frame.
/// </summary>
public class Vacarotatearound : MonoBehaviour
{
    public GameObject target;
    // Degrees per second.
    public float speed = 90f;

    void Update()
    {
        if (target != null)
        {
            transform.RotateAround(target.transform.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}

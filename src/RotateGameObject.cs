using UnityEngine;

/// <summary>
/// Spins its object by axisSpeed degrees a second about its local axes.
/// </summary>
public class RotateGameObject : MonoBehaviour
{
    public Vector3 axisSpeed;

    void Update()
    {
        transform.Rotate(axisSpeed.x * Time.deltaTime, axisSpeed.y * Time.deltaTime, axisSpeed.z * Time.deltaTime);
    }
}

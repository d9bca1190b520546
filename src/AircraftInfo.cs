using UnityEngine;

/// <summary>
/// Data set on each helicopter: its category, its display name and the orbit camera's distance.
/// </summary>
public class AircraftInfo : MonoBehaviour
{
    public AircraftCategory aircraftCategory;
    public string aircraftName;
    public float cameraDistance = 30f;
}

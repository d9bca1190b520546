using UnityEngine;

/// <summary>
/// Marks the flying aircraft and holds its stick inputs: JoystickManche and HUDControl write them,
/// ChopperController reads them.
/// </summary>
public class Aircraft : MonoBehaviour
{
    public float inputAileron;
    public float inputNose;
    public float inputRudder;
}

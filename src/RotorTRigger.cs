using UnityEngine;

/// <summary>
/// Marker component: its callers only find, remove or disable it.
/// </summary>
public class RotorTRigger : MonoBehaviour
{
}

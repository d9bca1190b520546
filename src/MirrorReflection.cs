using UnityEngine;

/// <summary>
/// Holds the texture that the reflection camera renders into (ReflectionCameraControl).
/// </summary>
public class MirrorReflection : MonoBehaviour
{
    public static RenderTexture m_ReflectionTexture;
}

using UnityEngine;

/// <summary>
/// A light of the aircraft. StartLight applies blinkingType: Blinking switches the light on and
/// off every interval seconds, AlwaysOff switches it off.
/// </summary>
public class LightBlinking : MonoBehaviour
{
    public enum LightBlinkingType { Blinking, AlwaysOff }

    public LightBlinkingType blinkingType;
    public float interval = 0.5f;
    private Light lightSource;

    void Start()
    {
        StartLight();
    }

    public void StartLight()
    {
        CancelInvoke("blink");
        if (lightSource == null)
        {
            lightSource = GetComponentInChildren<Light>();
        }
        if (lightSource == null)
        {
            return;
        }
        if (blinkingType == LightBlinkingType.Blinking)
        {
            lightSource.enabled = true;
            InvokeRepeating("blink", interval, interval);
        }
        else
        {
            lightSource.enabled = false;
        }
    }

    void blink()
    {
        lightSource.enabled = !lightSource.enabled;
    }
}

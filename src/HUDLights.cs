/*
 * Toggles groups of helicopter lights from HUD buttons. init polls until an Aircraft exists and
 * then takes its HELICOPTER_LIGHTS child. clicked reads the button's argument as a number and
 * switches one group between blinking and off, restarting each light under that node.
 */
using UnityEngine;

public class HUDLights : HUDScript
{
    public Aircraft aircraft;
    public Transform helicopterLights;

    public override void init()
    {
        InvokeRepeating("findAircraft", 0.2f, 0.2f);
    }

    private void findAircraft()
    {
        aircraft = FindObjectOfType<Aircraft>();
        if (aircraft != null)
        {
            CancelInvoke("findAircraft");
            helicopterLights = aircraft.transform.Search("HELICOPTER_LIGHTS");
        }
    }

    public void clicked(string light)
    {
        // The argument must be a numeric string, since int.Parse throws otherwise. Values other
        // than 1 or 2 change nothing.
        int lightIndex = int.Parse(light);
        switch (lightIndex)
        {
            // Group 1 is the children whose names contain "_LANDING_" but not "RED_" or "GREEN_".
            // A blinking light goes off, and a light in any other state starts blinking.
            case 1:
                foreach (Transform lightChild in helicopterLights)
                {
                    LightBlinking lightBlinking = lightChild.GetComponent<LightBlinking>();
                    if (lightChild.name.Contains("_LANDING_") && !lightChild.name.Contains("RED_") && !lightChild.name.Contains("GREEN_"))
                    {
                        if (lightBlinking.blinkingType != LightBlinking.LightBlinkingType.Blinking)
                        {
                            lightBlinking.blinkingType = LightBlinking.LightBlinkingType.Blinking;
                        }
                        else
                        {
                            lightBlinking.blinkingType = LightBlinking.LightBlinkingType.AlwaysOff;
                        }
                    }
                    // StartLight runs for every child, including those not toggled, so each child
                    // needs a LightBlinking component.
                    lightBlinking.StartLight();
                }
                break;
            // Group 2 is the non-landing lights, again excluding red and green ones.
            case 2:
                foreach (Transform lightChild in helicopterLights)
                {
                    LightBlinking lightBlinking = lightChild.GetComponent<LightBlinking>();
                    if (!lightChild.name.Contains("_LANDING_") && !lightChild.name.Contains("RED_") && !lightChild.name.Contains("GREEN_"))
                    {
                        if (lightBlinking.blinkingType != LightBlinking.LightBlinkingType.Blinking)
                        {
                            lightBlinking.blinkingType = LightBlinking.LightBlinkingType.Blinking;
                        }
                        else
                        {
                            lightBlinking.blinkingType = LightBlinking.LightBlinkingType.AlwaysOff;
                        }
                    }
                    lightBlinking.StartLight();
                }
                break;
        }
    }
}

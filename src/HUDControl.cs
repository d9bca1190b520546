/*
 * Drives a rudder slider from two hold buttons and passes its value to the aircraft and the
 * chopper. init starts a polling loop that caches the scene's Aircraft and ChopperController.
 * Update stays idle until both are found. After that it advances a frame counter each frame, and
 * every tenth frame the slider steps in the held direction or springs back toward zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDControl : HUDScript
{
    public Slider rudderSlider;
    private ChopperController chopper;
    private Aircraft aircraft;
    /// <summary>
    /// Frame counter. updateRudderAndTrim acts only on multiples of ten, so the slider moves once
    /// per ten frames.
    /// </summary>
    private int ctd;
    private bool moveSliderGear;
    private int rudderState;
    private int trimState;

    public override void init()
    {
        // Polls every 0.2 s until an Aircraft and a ChopperController exist in the scene; Update
        // does nothing until then.
        InvokeRepeating("findAircraft", 0.2f, 0.2f);
    }

    private void findAircraft()
    {
        aircraft = FindObjectOfType<Aircraft>();
        chopper = FindObjectOfType<ChopperController>();

        if (aircraft != null && chopper != null)
        {
            CancelInvoke("findAircraft");
        }
    }

    private void updateRudderAndTrim()
    {
        if (ctd % 10 != 0)
        {
            return;
        }

        float step = 0.05f;
        rudderSlider.value += step * rudderState;

        // With no button held, the value steps toward zero and snaps to zero once it is within two
        // steps. For example, 0.12 becomes 0.07, which is under 0.1, so it is set to 0.
        if (rudderState == 0 && rudderSlider.value != 0)
        {
            rudderSlider.value += rudderSlider.value > 0 ? -step : step;
            rudderSlider.value = Mathf.Abs(rudderSlider.value) < step * 2 ? 0 : rudderSlider.value;
        }

        // Trim is written only while airborne, but the rudder input below is written either way.
        if (!chopper.isLanded)
        {
            chopper.yawRudderTrim = -rudderSlider.value;
        }

        aircraft.inputRudder = rudderSlider.value;
    }

    public void snapFlap()
    {
    }

    private void Update()
    {
        if (aircraft == null || chopper == null)
        {
            return;
        }

        updateRudderAndTrim();
        ctd++;
    }

    public void rudderClick()
    {
    }

    public void rudderRightPressed(bool pressed)
    {
        // Releasing either button sets the state to 0, even if the other button is still held.
        rudderState = pressed ? 1 : 0;
    }

    public void rudderLeftPressed(bool pressed)
    {
        rudderState = pressed ? -1 : 0;
    }

    public void trimClick()
    {
    }

    public void trimUpPressed(bool pressed)
    {
        trimState = pressed ? 1 : 0;
    }

    public void trimDownPressed(bool pressed)
    {
        trimState = pressed ? -1 : 0;
    }

    public void gearClick()
    {
    }
}

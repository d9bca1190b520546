/*
 * Drives four HUDDigital readouts, airspeed, heading, vertical speed and altitude, that step up or
 * down while held. A set call latches the direction for one readout, marks it for updating and
 * restarts the shared frame counter and step interval. Update then steps each marked readout on
 * frames where ctd is a multiple of timing, and stopUpdate halts all four while keeping their
 * values.
 */
using UnityEngine;

public class HUDAutoPilot : HUDScript {
    public HUDDigital IAS;
    public HUDDigital heading;
    public HUDDigital verticalSpeed;
    public HUDDigital altitude;

    private int iasValue;
    private int headingValue;
    private int verticalSpeedValue;
    private int altitudeValue;

    private bool updateIAS;
    private bool updateHeading;
    private bool updateVerticalSpeed;
    private bool updateAltitude;

    private bool upIAS;
    private bool upHeading;
    private bool upVerticalSpeed;
    private bool upAltitude;

    /// <summary>
    /// Frame counter shared by all four readouts; any set call resets it, so starting one readout
    /// also restarts the acceleration of any others already stepping.
    /// </summary>
    private int ctd = 0;
    private int timing;
    private int originalTiming = 50;

    public override void init() {
        timing = originalTiming;
        IAS.setNumber(0);
        heading.setNumber(0);
        verticalSpeed.setNumber(0);
        altitude.setNumber(0);
    }

    void Update() {
        if (updateIAS)
            doIAS();
        if (updateHeading)
            doHeading();
        if (updateVerticalSpeed)
            doVerticalSpeed();
        if (updateAltitude)
            doAltitude();

        // Stepping speeds up the longer a button is held: every 50 frames at first, every 25 from
        // ctd 100 and every 12 (50 / 4 in integer division) from ctd 200. Traced from a set call,
        // steps fall at ctd 0, 50, 100, 125, 150, 175, then 204, 216 and every 12 after.
        ctd++;
        if (ctd == originalTiming * 2f)
            timing = originalTiming / 2;
        if (ctd == originalTiming * 4f)
            timing = originalTiming / 4;
    }

    private void doIAS() {
        if (ctd % timing != 0)
            return;

        iasValue += upIAS ? 1 : -1;
        // Airspeed is floored at 0 and has no upper limit.
        iasValue = (iasValue <= 0 ? 0 : iasValue);
        IAS.setNumber(iasValue);
    }

    private void doHeading() {
        if (ctd % timing != 0)
            return;

        headingValue += upHeading ? 1 : -1;
        // Heading wraps within 0 to 359: 359 + 1 becomes 0 and 0 - 1 becomes 359.
        headingValue = (headingValue >= 360 ? 0 : headingValue);
        headingValue = (headingValue < 0 ? 359 : headingValue);
        heading.setNumber(headingValue);
    }

    public void doVerticalSpeed() {
        if (ctd % timing != 0)
            return;

        verticalSpeedValue += (upVerticalSpeed ? 100 : -100);
        // Moves in steps of 100 and is held within -3000 to 3000.
        verticalSpeedValue = (verticalSpeedValue < 0 ? (verticalSpeedValue <= -3000 ? -3000 : verticalSpeedValue) : (verticalSpeedValue >= 3000 ? 3000 : verticalSpeedValue));
        verticalSpeed.setNumber(verticalSpeedValue);
    }

    public void doAltitude() {
        if (ctd % timing != 0)
            return;

        altitudeValue += (upAltitude ? 100 : -100);
        // Altitude moves in steps of 100 and is floored at 0.
        altitudeValue = (altitudeValue <= 0 ? 0 : altitudeValue);
        altitude.setNumber(altitudeValue);
    }

    public void stopUpdate() {
        updateIAS = false;
        updateHeading = false;
        updateVerticalSpeed = false;
        updateAltitude = false;
    }

    public void setIAS(bool up) {
        upIAS = up;
        updateIAS = true;
        ctd = 0;
        timing = originalTiming;
    }
    public void setHeading(bool up) {
        upHeading = up;
        updateHeading = true;
        ctd = 0;
        timing = originalTiming;
    }

    public void setVerticalSpeed(bool up) {
        upVerticalSpeed = up;
        updateVerticalSpeed = true;
        ctd = 0;
        timing = originalTiming;
    }


    public void setAltitude(bool up) {
        upAltitude = up;
        updateAltitude = true;
        ctd = 0;
        timing = originalTiming;
    }
}

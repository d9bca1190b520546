/*
 * Helpers here turn the host's printed text into numbers and comparisons. Where parses the output
 * of `where` into position (indices 0 to 2), rotation in degrees (3 to 5) and scale (6 to 8).
 * Number reads the value that `show` prints for a text or slider, Near checks two objects are less
 * than a unit apart, and Apart compares angles on the circle. Each test opens a mission with
 * Mission, drives it with host commands such as set, wait, axis, touch, leave, mouse, fingers and
 * tilt, then checks poses and HUD states.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The flight, cockpit HUD, cameras and controls of a mission, driven through the host's commands.
public class FlightTests
{
    /// <summary>
    /// The name the spawned helicopter's instance carries in the scene.
    /// </summary>
    const string Heli = "belli47(Clone)";

    // From the menu into the free mission n (opened, as playing the ones before it does), its text closed.
    static string Mission(int n = 0, bool menu = true)
    {
        if (menu) Host.Menu();
        // Setting this key opens mission n without playing the ones before it.
        PlayerPrefs.SetInt("belli47_free_" + n, 1);
        // With menu false, the caller has already brought the game up, for example with
        // Host.Start. The printed output is returned so callers can check it, as in the tilt test.
        return Host.Run("call MenuController SelectMissionsMenu mission_" + n, "call MenuController Gamestart",
            "wait 0.1", "call MissionController OnlyDisableMisionCanvas");
    }

    // The numbers that `where` prints after the parent: position, rotation, scale.
    static float[] Where(string name)
    {
        string s = Host.Run("where " + name);
        // Parsing starts at ", position", so digits in the object or parent name (such as
        // "Helipad02") are not read. InvariantCulture makes "." the decimal point whatever the
        // machine's locale.
        return Regex.Matches(s.Substring(s.IndexOf(", position")), @"-?\d+(\.\d+)?").Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
    }

    static float Number(string shown, string name)
    {
        // Matches either `name: active, text "12"` or `name: active, value 0.25`, and group 2
        // holds the number. If the object is inactive or absent, the match is empty and
        // float.Parse throws, which fails the test.
        return float.Parse(Regex.Match(shown, name + @": active, (text ""|value )(-?[\d.]+)").Groups[2].Value, CultureInfo.InvariantCulture);
    }

    // Within a unit of each other.
    static void Near(string a, string b)
    {
        float[] p = Where(a), q = Where(b);
        // The distance is taken over the three position values only.
        Assert.True(new Vector3(p[0] - q[0], p[1] - q[1], p[2] - q[2]).magnitude < 1f, a + " far from " + b);
    }

    // Degrees apart on the circle.
    static float Apart(float a, float b) { float d = ((a - b) % 360 + 360) % 360; return Mathf.Min(d, 360 - d); }

    [Fact]
    public void TheEngineStartedFromTheHudLiftsItTheAxesTurnItAndAContactLandsIt()
    {
        Mission();
        // Starter switched off: the engine stops and full lift is gone.
        string off = Host.Run("wait 0.5", "call HUDEngine starterPressed 0", "set Slider 0.8", "wait 3", "show altitudeText");
        Assert.DoesNotContain("Exception", off);
        // With the starter off, full throttle leaves the altitude text at 1.
        Assert.Equal(1f, Number(off, "altitudeText"));
        string on = Host.Run("call HUDEngine starterPressed 0", "call HUDEngine enginePressed 0", "wait 4", "call HUDEngine enginePressed -1", "show labelPower", "wait 2", "show altitudeText");
        // The power label must reach at least about 77.8 (77.8 × 1.8 = 140), and the helicopter
        // must climb above 10.
        Assert.True(Number(on, "labelPower") * 1.8f >= 140f);
        Assert.True(Number(on, "altitudeText") > 10f);
        Host.Run("axis yaw 1", "axis Roll 1", "axis Pitch 1", "wait 1", "axis yaw 0", "axis Roll 0", "axis Pitch 0");
        float[] turned = Where(Heli);
        // A second of yaw, roll and pitch input must move every rotation axis more than 5° from 0.
        Assert.True(Apart(turned[3], 0) > 5 && Apart(turned[4], 0) > 5 && Apart(turned[5], 0) > 5);
        float high = turned[1];
        Host.Run("set Slider 0.3", "wait 6");
        float lower = Where(Heli)[1];
        Assert.True(lower < high);
        // Lowering the throttle makes it sink, and touching the pad holds the height equal to
        // lower when both are rounded to one decimal.
        Host.Run("touch " + Heli + " Helipad02", "wait 2");
        Assert.Equal(lower, Where(Heli)[1], 1);
    }

    [Fact]
    public void AStormPushesTheYawWhileInsideAndAutoLandingTakesItToTheGoalUntilLanded()
    {
        Mission(9);
        // Climb, then switch on auto landing, which brings the helicopter to the storm within 2 s.
        Host.Run("set Slider 0.8", "wait 4", "call HudCanvas(Clone) AutoLanding", "wait 2");
        Near("Tornado(Clone)", Heli);
        // Inside the storm's core the gusts reach 0.8 to one side or the other (the draws made repeatable); out of it they stop.
        UnityEngine.Random.seed = 1;
        // Entering the storm, the yaw input is sampled every 0.02 s for 75 steps (1.5 s), keeping
        // the largest magnitude, which must round to 0.8 at three decimals.
        Host.Run("touch " + Heli + " Tornado(Clone)");
        ChopperController chopper = UnityEngine.Object.FindObjectOfType<ChopperController>();
        float gust = 0f;
        for (int i = 0; i < 75; i++)
        {
            Host.Run("wait 0.02");
            gust = Mathf.Max(gust, Mathf.Abs(chopper.yawInput));
        }
        Assert.Equal(0.8f, gust, 3);
        Host.Run("leave " + Heli + " Tornado(Clone)");
        // Up to 200 steps of 0.02 s (4 s) are allowed for the push to fall back to 0 after
        // leaving.
        for (int i = 0; i < 200 && chopper.yawHurricane != 0f; i++) Host.Run("wait 0.02");
        Assert.Equal(0f, chopper.yawHurricane);
        // Filmed from inside again, the storm clears the stage and takes its push with it; the landing goes on to the helipad and stops there.
        Assert.Contains("Stage Clear!", Host.Run("touch " + Heli + " Tornado(Clone)", "wait 5", "show MissionCanvas/Text"));
        HudCanvasScript hud = UnityEngine.Object.FindObjectOfType<HudCanvasScript>();
        // The mission text is closed twice, 0.2 s apart, before the throttle is lowered.
        Host.Run("call MissionController OnlyDisableMisionCanvas", "wait 0.2", "call MissionController OnlyDisableMisionCanvas", "set Slider 0.3", "wait 2");
        Assert.Equal(0f, chopper.yawHurricane);
        Near("Helipad06", Heli);
        // Auto landing keeps invoking Landing until the helicopter touches Helipad06, which lands
        // it and cancels the invoke.
        Assert.True(hud.IsInvoking("Landing"));
        Host.Run("touch " + Heli + " Helipad06", "wait 0.2");
        Assert.True(chopper.isLanded);
        Assert.False(hud.IsInvoking("Landing"));
    }

    [Fact]
    public void InstrumentsMiniMapAndPauseMapFollowTheHelicopter()
    {
        Mission();
        string shown = Host.Run("set Slider 0.8", "wait 4", "axis yaw 1", "axis Pitch 1", "wait 2", "axis yaw 0", "wait 3", "show altitudeText", "show heliVelocityTextKMH",
            "show heliVelocityTextMPH", "show distanceSlider", "show CameraMiniMap");
        float[] heli = Where(Heli);
        // The altitude text is the helicopter's height rounded to a whole number.
        Assert.Equal(Mathf.Round(heli[1]), Number(shown, "altitudeText"));
        float kmh = Number(shown, "heliVelocityTextKMH");
        Assert.True(kmh > 10f);
        // The mph reading is the km/h one times 0.6214, within 1: 50 km/h gives about 31.1 mph.
        Assert.True(Mathf.Abs(kmh * 0.6214f - Number(shown, "heliVelocityTextMPH")) <= 1f);
        // Speed needle z = -20 - 1.5 × km/h: at 40 km/h that is -80°.
        Assert.True(Apart(Where("speedArrownew")[5], -20 - kmh * 1.5f) < 2f);
        // Small altitude arrow z = -3.6 × height: at 10 units that is -36°.
        Assert.True(Apart(Where("altsmallArrow")[5], -heli[1] * 3.6f) < 1f);
        // The instrument's y position follows the pitch, with angles past 180 mapped below zero
        // (350° becomes -10).
        Assert.True(Mathf.Abs((heli[3] > 180 ? heli[3] - 360 : heli[3]) - Where("AngularInst")[1]) < 0.2f);
        Assert.True(Number(shown, "distanceSlider") > 0f);
        // The minimap's uvRect x = (x + 30.16) / 8963 + 0.4515: at x = 0 that is about 0.45486.
        Assert.True(Mathf.Abs((heli[0] + 30.16f) / 8963 + 0.4515f - float.Parse(Regex.Match(shown, @"uvRect \(([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture)) < 0.001f);
        Assert.True(Apart(Where("compass")[5], heli[4]) < 1f);
        Host.Run("call HudCanvas(Clone) PauseEnable");
        float[] marker = Where("maphelicopter"), goal = Where("mapwaypoint"), line = Where("lineAtoB");
        // On the pause map the marker sits at (x × 0.3626, z × 0.3725), the line starts at the
        // marker, and its z angle points from the marker to the waypoint, taken with Atan2 in
        // degrees.
        Assert.True(Mathf.Abs(heli[0] * 0.3626f - marker[0]) < 0.2f && Mathf.Abs(heli[2] * 0.3725f - marker[1]) < 0.2f);
        Assert.Equal(new[] { marker[0], marker[1] }, line.Take(2));
        Assert.True(Apart(line[5], Mathf.Atan2(goal[1] - marker[1], goal[0] - marker[0]) * Mathf.Rad2Deg) < 1f);
    }

    [Fact]
    public void TanksFeedTheEngineTransferDumpAndUnbalanceTheYaw()
    {
        Mission();
        Host.Run("set Slider 1", "wait 1.6");
        // After 1.6 s at full throttle the left tank's bar (scale x) has dropped to 0.999.
        Assert.Equal(0.999f, Where("barLeft")[6]);
        // Dumping the left tank alone turns the helicopter with the imbalance.
        Host.Run("call HUDEngine switchLeft", "call HUDEngine outPressed true", "wait 3", "call HUDEngine outPressed false", "wait 3");
        // Dumping the left tank alone leaves it more than 0.1 below the right, and the heading
        // moves more than 1° from 0.
        Assert.True(Where("barLeft")[6] < Where("barRight")[6] - 0.1f);
        Assert.True(Apart(Where(Heli)[4], 0) > 1f);
        // At the centre the transfer evens the tanks, then dumping empties both and the engine stops.
        Host.Run("call HUDEngine switchRight", "call HUDEngine onPressed true", "wait 2", "call HUDEngine onPressed false");
        // The transfer brings the two bars within 0.003 of each other.
        Assert.True(Mathf.Abs(Where("barLeft")[6] - Where("barRight")[6]) <= 0.003f);
        // 25 s of dumping empties both tanks. The power label reads 0 both before and after the
        // engine button is pressed, so the engine does not restart, and the helicopter then loses
        // height.
        string empty = Host.Run("call HUDEngine outPressed true", "wait 25", "show labelPower", "call HUDEngine enginePressed 0", "wait 5", "show labelPower");
        Assert.Equal(0f, Where("barLeft")[6] + Where("barRight")[6]);
        Assert.Equal(2, Game.Count(empty, "labelPower: active, text \"0\""));
        float falling = Where(Heli)[1];
        Host.Run("wait 1");
        Assert.True(Where(Heli)[1] < falling);
    }

    [Fact]
    public void TheLeverFollowsTheThrottleAndTheHintsRunUntilThrottleAndTilt()
    {
        Mission();
        // The hint starts at y 0 and has moved above 100 after 2.6 s.
        Assert.Equal(0f, Where("PhantonTutorial")[1]);
        Host.Run("wait 2.6");
        Assert.True(Where("PhantonTutorial")[1] > 100f);
        string hints = Host.Run("set Slider 0.6", "wait 0.2", "show PhantonTutorial", "show GyroTuto", "prefs Tutorialok");
        // At throttle 0.6 the lever's x and y scale are both 0.82, and the bar's are 1.12 and 0.6.
        Assert.Equal(new[] { 0.82f, 0.82f }, Where("lever").Skip(6).Take(2));
        Assert.Equal(new[] { 1.12f, 0.6f }, Where("barLever1").Skip(6).Take(2));
        Assert.Contains("PhantonTutorial: inactive", hints);
        Assert.Contains("GyroTuto: active", hints);
        Assert.Contains("Tutorialok = (none)", hints);
        // Only after a roll input held for 2.5 s does the gyro hint close and Tutorialok get
        // stored as 1.
        string tilted = Host.Run("axis Roll 0.5", "wait 2.5", "show GyroTuto", "prefs Tutorialok");
        Assert.Contains("GyroTuto: inactive", tilted);
        Assert.Contains("Tutorialok = 1", tilted);
    }

    [Fact]
    public void RudderTrimAutopilotLightsAndPanels()
    {
        Mission();
        // Opening options shows the panel at x 640 and hides the instruments.
        string options = Host.Run("set options true", "call HUDBotoes clicked options", "wait 0.6", "show PanelOptions", "show instruments");
        Assert.Contains("PanelOptions: active", options);
        Assert.Contains("instruments: inactive", options);
        Assert.Equal(640f, Where("PanelOptions")[0]);
        // Holding right rudder for 1 s sets the slider to 0.25 (two decimals). Releasing it
        // returns the slider to 0 within a second, and the newline in the next check makes it
        // match exactly 0.
        string rudder = Host.Run("call HUDControl rudderRightPressed true", "wait 1", "show rudderSlider", "call HUDControl rudderRightPressed false", "wait 1", "show rudderSlider");
        Assert.Equal(0.25f, Number(rudder, "rudderSlider"), 2);
        Assert.Contains("rudderSlider: active, value 0\n", rudder);
        // In flight, the same rudder press must turn the heading between 3° and 90°.
        Host.Run("set Slider 0.8", "wait 4", "call HUDControl rudderRightPressed true", "wait 1", "call HUDControl rudderRightPressed false", "wait 1");
        // Right rudder turns the nose right, as the keyboard's yaw does.
        Assert.InRange(Where(Heli)[4], 3f, 90f);
        // After 1 s of IAS autopilot the two digit images show numbers_2 and numbers_0; after 5 s,
        // numbers_2 and numbers_1.
        string slow = Host.Run("call HUDAutoPilot setIAS true", "wait 1", "call HUDAutoPilot stopUpdate", "show IAS/imgNumero", "show IAS/imgDezena");
        string fast = Host.Run("call HUDAutoPilot setIAS true", "wait 5", "call HUDAutoPilot stopUpdate", "show IAS/imgNumero", "show IAS/imgDezena");
        Assert.Contains("imgNumero: active, sprite numbers_2", slow);
        Assert.Contains("imgDezena: active, sprite numbers_0", slow);
        Assert.Contains("imgNumero: active, sprite numbers_2", fast);
        Assert.Contains("imgDezena: active, sprite numbers_1", fast);
        string lights = Host.Run("call PanelOptions clicked 1", "call PanelOptions clicked 2", "show LIGHT_LANDING_LEFT", "show WHITE_STROBE", "wait 0.5", "show LIGHT_LANDING_LEFT", "show WHITE_STROBE");
        // The four matches come in print order: landing light then strobe, first before and then
        // after the 0.5 s wait.
        Assert.Equal(new[] { "on", "off", "off", "off" }, Regex.Matches(lights, "light (on|off)").Select(m => m.Groups[1].Value));
        string closed = Host.Run("set options false", "call HUDBotoes clicked options", "wait 0.5", "show PanelOptions", "show instruments");
        Assert.Contains("PanelOptions: inactive", closed);
        Assert.Contains("instruments: active", closed);
    }

    [Fact]
    public void NineViewsDragPinchFarPlaneAndCrashShake()
    {
        Host.Start();
        // At quality level 3 the camera's far plane and the fog end are both 1500.
        QualitySettings.SetQualityLevel(3);
        Host.Run("wait 8");
        Mission(0, false);
        Assert.Contains("fieldOfView 60, farClipPlane 1500", Host.Run("show MainCamera"));
        Assert.Equal(1500f, RenderSettings.fogEndDistance);
        float[] start = Where("MainCamera");
        // A mouse drag of 100 pixels must turn the camera more than 20°, and a one-finger drag
        // must do the same.
        Host.Run("call HUDClickManager clicked", "mouse 600 300", "wait 0.1", "mouse 700 300", "wait 0.5", "mouse up", "call HUDClickManager parouClick");
        Assert.True(Apart(Where("MainCamera")[4], start[4]) > 20f);
        // A one-finger drag turns it as the mouse does.
        float[] dragged = Where("MainCamera");
        Host.Run("call HUDClickManager clicked", "fingers 600 300 10 0", "wait 0.5", "fingers", "call HUDClickManager parouClick");
        Assert.True(Apart(Where("MainCamera")[4], dragged[4]) > 20f);
        // The views other than the first are switched off 2 s into the flight.
        Host.Run("wait 1.5", "set camera true", "call HUDBotoes clicked camera", "wait 0.3");
        // Each view is paired by index with the camera position expected after choosing it.
        string[] views = { "CameraCockpit", "CameraClear", "CameraFlyBy", "CameraGear", "CameraRudder", "CameraTower", "CameraTurbine", "CameraWing", "CameraOrbit" };
        string[] placed = { "(-800, 2.2, 601)", "(-800, 2.2, 601.5)", "", "(-799, 0.2, 594)", "(-800, 3.7, 592.5)", "(-800, 50, 600)", "(-797.2, 1.7, 596)", "(-800, 25.7, 600)", "" };
        string seen = "";
        for (int i = 0; i < views.Length; i++)
        {
            // For each view: choose it, check the camera's parent and position, note the model and
            // pilot states, then wait 0.2 s.
            string s = Host.Run("set " + views[i] + " true", "call PanelCameras clicked", "where MainCamera", "show MainCamera", "show Model", "show piloto_0", "wait 0.2");
            Assert.Contains("MainCamera: parent " + views[i] + ", position " + placed[i], s);
            seen += s;
            if (views[i] == "CameraClear")
            {
                // The CameraClear view hides the model's renderer, and dragging there still turns
                // the camera more than 5°.
                Assert.Contains("Model: active, renderer off", s);
                Host.Run("wait 1", "call HUDClickManager clicked", "mouse 600 300", "wait 0.1", "mouse 700 300", "wait 0.5", "mouse up", "call HUDClickManager parouClick");
                Assert.True(Apart(Where("MainCamera")[4], 0) > 5f);
            }
        }
        // These checks run over all nine views together, so each needs to hold for at least one of
        // them.
        Assert.Contains("piloto_0: inactive", seen);
        Assert.Contains("fieldOfView 20", seen);
        Assert.Contains("Model: active, renderer on", seen);
        // Two fingers moving apart give a field of view of 10; moving together give 110.
        string zoom = Host.Run("fingers 500 300 -10 0 700 300 10 0", "wait 0.1", "fingers", "show MainCamera", "fingers 500 300 10 0 700 300 -10 0", "wait 0.2", "fingers", "show MainCamera");
        Assert.Contains("fieldOfView 10,", zoom);
        Assert.Contains("fieldOfView 110,", zoom);
        float[] still = Where("MainCamera");
        // A touch with a third value of 30 adds CameraShake to the camera and moves it from where
        // it stood.
        Host.Run("touch " + Heli + " Helipad02 30", "wait 0.1");
        Assert.NotNull(GameObject.Find("MainCamera").GetComponent<CameraShake>());
        Assert.NotEqual(still.Take(3), Where("MainCamera").Take(3));
    }

    [Fact]
    public void ControlsChosenInTheMenuOrThePauseMenuAreStoredAndTheStickOrTiltSteers()
    {
        // On a phone.
        Host.Start();
        Host.Run("platform Android", "wait 8");
        // Clicking the chooser changes the stored Control from 0 to 1 and lights the joystick
        // glow, not the phone's.
        string menu = Host.Run("prefs Control", "call ChangeControllerType Clicked", "prefs Control", "show ChangeControllerType/glowjoy", "show ChangeControllerType/glowphone");
        Assert.Contains("Control = 0\nControl = 1\n", menu);
        Assert.Contains("glowjoy: active", menu);
        Assert.Contains("glowphone: inactive", menu);
        // The tilt held when the mission text is closed reads as level.
        string start = Host.Run("tilt 0.5 0 -0.87", "wait 0.2") + Mission(0, false);
        Assert.Contains("CalibrationManager.Calibrate()", start);
        // The tilt held at calibration is taken as level: afterwards it reads close to (0, 0, -1).
        Vector3 level = CalibrationManager.FixedAcceleration();
        Assert.True(Mathf.Abs(level.x) < 0.01f && Mathf.Abs(level.y) < 0.01f && level.z < -0.99f);
        Host.Run("tilt 0.5 0.3 -0.81", "wait 0.2");
        // Tilting further from that calibration raises y above 0.2.
        Assert.True(CalibrationManager.FixedAcceleration().y > 0.2f);
        Assert.Contains("Manche: active", Host.Run("show Manche"));
        // With Control 1 the stick is shown, and a mouse drag on it must roll the helicopter more
        // than 5°.
        Host.Run("set Slider 0.8", "wait 3", "mouse 30 0", "wait 1", "mouse up");
        Assert.True(Apart(Where(Heli)[5], 0) > 5f);
        // Choosing the accelerometer in the pause menu stores Control 0, hides the stick and
        // lights the phone glow.
        string paused = Host.Run("call HudCanvas(Clone) PauseEnable", "call PauseMenu ControlsActivatePanel", "show controlChangePanel", "call PauseMenu AcceleromterEnabled",
            "prefs Control", "show Manche", "show PauseMenu/glowphone", "call PauseMenu ResumeGame");
        Assert.Contains("controlChangePanel: active", paused);
        Assert.Contains("Control = 0", paused);
        Assert.Contains("Manche: inactive", paused);
        Assert.Contains("glowphone: active", paused);
        // The tilt then banks and pitches the helicopter.
        float[] flat = Where(Heli);
        Host.Run("tilt 0.8 0.3 -0.81", "wait 1");
        float[] banked = Where(Heli);
        // With tilt control, a tilt must change both roll and pitch by more than 2°.
        Assert.True(Apart(banked[3], flat[3]) > 2f && Apart(banked[5], flat[5]) > 2f);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// The mission jobs: every mode's start, objective stage, landing, failure and revive, driven through the host's commands.
public class MissionTests
{
    static MissionController Mission { get { return Object.FindObjectOfType<MissionController>(); } }
    const string StageClear = "MissionCanvas/Text: active, text \"Stage Clear! Land on the designated Helipad!\"";

    // The menu with every product owned: a completed purchase of the whole game, played by the test.
    static void MenuAllOwned()
    {
        Host.Menu();
        InAppManager.finished("com.studio.helicopter.packall");
        Game.Printed();
    }

    // Ends the mission in play, chooses the next in the menu and starts it (the mission text then waits to be closed).
    static string Start(string heli, string style, int n)
    {
        if (MissionController.Ingame) Host.Run("call MissionController onButtonGameOver");
        if (Mission.currentHelicopter.name != heli) Host.Run("call MenuController SelectHelicopter " + heli, "wait 0.5");
        return Host.Run("call MenuController SelectMissionStyleMenu mission_" + style, "call MenuController SelectMissionsMenu mission_" + n,
            "call MenuController Gamestart", "wait 0.1", "show MissionCanvas/Text");
    }

    // Runs the commands, then waits (up to that long) until the mission text shows the part.
    static string Until(string part, float seconds, params string[] commands)
    {
        string shown = Host.Run(commands.Concat(new[] { "show MissionCanvas/Text" }).ToArray());
        for (float t = 0; t < seconds && !shown.Contains(part); t += 0.5f) shown += Host.Run("wait 0.5", "show MissionCanvas/Text");
        return shown;
    }

    // Closes the text and runs the commands; the stage ends with the goal helipad marked.
    static void Stage(float seconds, params string[] commands)
    {
        Host.Run("call MissionController OnlyDisableMisionCanvas");
        Assert.Contains(StageClear, Until(StageClear, seconds, commands));
        MissionController m = Mission;
        Assert.Same(m.Helipads[m.helipadIdFinal], m.setaPointToMission.helipad);
        Assert.True(m.finalpointDist == m.Helipads[m.helipadIdFinal].transform.position);
    }

    // Takes off, comes down and touches the helipad at that speed.
    internal static string Land(string heli, string pad, int speed = 1)
    {
        return Host.Run("call MissionController OnlyDisableMisionCanvas", "set Slider 1", "wait 3", "set Slider 0.3", "wait 3",
            "touch " + heli + "(Clone) " + pad + " " + speed, "wait 0.1", "show MissionCanvas/Text");
    }

    [Fact]
    public void EveryModeStartsAtThePointOfItsMissionFileWithTheHudAndTheMenusWeather()
    {
        MenuAllOwned();
        Host.Run("call MenuController ChangeWeather true", "call MenuController ChangeTime");
        // Helicopter, style, mission, the points its position indexes (none: the chase starts at the origin), the marker.
        string[] missions = { "belli47 free 0 HardPoint GeoSign", "belli47 free 1 RescuePoint GeoSign", "belli47 free 2 Helipad0 helipadSign",
            "belli47 free 3 RescuePoint GeoSign", "belli47 free 4 WaterPoint empty", "belli47 free 5 RescuePoint GeoSign", "belli47 free 6 none empty",
            "belli47 free 7 WaterPoint LargeCubeSign", "belli47 free 8 RescuePoint empty", "belli47 free 9 WaterPoint empty",
            "belli47 free 10 WaterPoint LargeCubeSign", "belli47 free 18 Helipad0 helipadSign", "belli47 free 19 RescuePoint SignComum",
            "belli47 coastguard 1 WaterPoint Sign", "ah64 army 1 RescuePoint Sign", "ah64 army 0 none empty", "ah64 army 4 RescuePoint GeoSign" };
        System.Collections.Generic.HashSet<MissionModes> modes = new System.Collections.Generic.HashSet<MissionModes>();
        foreach (string[] w in missions.Select(s => s.Split(' ')))
        {
            Mission file = MenuController.loadMission(w[0], w[1], int.Parse(w[2]));
            modes.Add(file.MissionModeEnum);
            string shown = Start(w[0], w[1], int.Parse(w[2])) + Host.Run("show instruments", "show distanceSlider", "show setaFather", "show Rain(Clone)");
            Assert.Contains("MissionCanvas/Text: active, text \"" + MissionController.GetMissionDescription(file.MissionModeEnum) + "\"", shown);
            foreach (string part in new[] { "instruments: active", "distanceSlider: active", "setaFather: active", "Rain(Clone): active" }) Assert.Contains(part, shown);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("skybox_3", RenderSettings.skybox.name);
            Assert.Same(Mission.HelicopterInGame.transform, Object.FindObjectOfType<CameraFly>().transform.root);
            Vector3 point = w[3] == "none" ? Vector3.zero : GameObject.Find(w[3] + file.missionPosition[0]).transform.position;
            Vector3 marker = GameObject.Find(w[4] + "(Clone)").transform.position;
            Assert.True(Vector2.Distance(new Vector2(point.x, point.z), new Vector2(marker.x, marker.z)) < 5f);
            Host.Run("call MissionController OnlyDisableMisionCanvas");
            Assert.Equal(1f, Time.timeScale);
        }
        Assert.Equal(17, modes.Count);
    }

    [Fact]
    public void RingsHoversAndTheRopeEndTheObjectiveStage()
    {
        MenuAllOwned();
        Start("belli47", "free", 0);
        Stage(0, "touch belli47(Clone) hardcoreRing(Clone)");
        Start("belli47", "free", 1);
        // Leaving the parachute ring stops its count; coming back goes on from where it stopped, one count even when it comes back at once.
        string[] reenter = { "touch belli47(Clone) parachuteRing(Clone)", "wait 1", "leave belli47(Clone) parachuteRing(Clone)", "wait 7",
            "touch belli47(Clone) parachuteRing(Clone)", "wait 1.05", "leave belli47(Clone) parachuteRing(Clone)", "touch belli47(Clone) parachuteRing(Clone)", "wait 2", "show MissionCanvas/Text" };
        Assert.DoesNotContain(StageClear, Host.Run(new[] { "call MissionController OnlyDisableMisionCanvas" }.Concat(reenter).ToArray()));
        Stage(6.5f, "wait 1");
        Assert.NotNull(GameObject.Find("parachute(Clone)"));
        Start("belli47", "free", 7);
        Stage(7.5f, "touch belli47(Clone) Barco(Clone)", "wait 5.5");
        Start("belli47", "free", 6);
        // The chased car goes round its ways again after the last.
        string chase = Host.Run("call MissionController OnlyDisableMisionCanvas", "wait 40");
        Vector3 car = GameObject.Find("car(Clone)").transform.position;
        Assert.DoesNotContain("Exception", chase + Host.Run("wait 1"));
        Assert.NotEqual(car, GameObject.Find("car(Clone)").transform.position);
        // The car's zone counts the same way.
        Assert.DoesNotContain(StageClear, Host.Run(reenter.Select(c => c.Replace("parachuteRing", "car")).ToArray()));
        Stage(7.5f, "wait 1");
        // The rope's hook takes the cargo (the container or the car), then the delivery point is hovered over.
        Start("belli47", "free", 8);
        string cargo = GameObject.Find("Container(Clone)") != null ? "Container" : "Car";
        string taken = Host.Run("call MissionController OnlyDisableMisionCanvas", "touch ContainerCheck " + cargo + "(Clone)", "wait 0.1", "show MissionCanvas/Text", "show ContainerCheck/" + cargo.ToLower());
        Assert.Contains("text \"Take the " + cargo.ToLower() + " to the location.\"", taken);
        Assert.Contains("ContainerCheck/" + cargo.ToLower() + ": active", taken);
        Stage(7.5f, "touch belli47(Clone) SignComum(Clone)", "wait 5.5");
    }

    [Fact]
    public void MissilesDestroyTheBaseAndTheBalloon()
    {
        MenuAllOwned();
        Start("ah64", "army", 1);
        // The base burns 30 blasts of up to 0.25 s, the balloon 10 of up to 1 s, then each falls for 10 s.
        Stage(19, "call btnMissil onclick", "wait 2.1", "touch Missil(Clone) Build(Clone)");
        Start("ah64", "army", 4);
        Stage(21, "call btnMissil onclick", "wait 2.1", "touch Missil(Clone) Baloon(Clone)");
    }

    [Fact]
    public void WaterPutsOutTheFireAndTheBurningBlimp()
    {
        MenuAllOwned();
        Start("belli47", "free", 3);
        string shown = Host.Run("call MissionController OnlyDisableMisionCanvas", "call HudCanvas(Clone) WaterPipe", "touch pipeCheckGetWater Ocean", "wait 1.2",
            "leave pipeCheckGetWater Ocean", "touch HudCanvas(Clone) FireArea", "show BtnEject");
        Assert.Contains("BtnEject: active", shown);
        // Each drop on the fire spends one unit of water and fills the fire bar by one; an empty tank drops nothing.
        for (int i = 0; i < 7; i++) shown = Host.Run("call HudCanvas(Clone) ejectWater", "touch particleWater(Clone) Fire(Clone)", "show SliderFireToComplete");
        Assert.Contains("no active object particleWater(Clone)", shown);
        Assert.Contains("SliderFireToComplete: active, value 6", shown);
        Assert.InRange(Mission.ammo, -1f, -0.8f);
        string[] refill = { "touch pipeCheckGetWater Ocean", "wait 1.2", "leave pipeCheckGetWater Ocean" };
        string[] drops = Enumerable.Repeat(new[] { "call HudCanvas(Clone) ejectWater", "touch particleWater(Clone) Fire(Clone)" }, 5).SelectMany(c => c).ToArray();
        Host.Run(refill);
        // The fifth drop comes after the bar is full: the fire is put out once.
        Stage(0, drops);
        Assert.Single(EngineHost.Objects, g => g.name == "helipadSign(Clone)");

        // The blimp bursts in 10 blasts of up to 1 s, then falls burning for 3 s.
        Start("belli47", "free", 5);
        Host.Run("call MissionController OnlyDisableMisionCanvas");
        Assert.Contains("the blimp is damaged!", Until("damaged", 14, "touch belli47(Clone) dirigivel(Clone)", "wait 6"));
        Host.Run("call MissionController OnlyDisableMisionCanvas");
        Stage(0, refill.Concat(drops).Concat(refill).Concat(drops).Select(c => c.Replace("Fire(Clone)", "dirigivel2")).ToArray());
    }

    [Fact]
    public void LandingOnTheGoalHelipadAfterTheStageCompletesTheMissionAndOpensTheNext()
    {
        Host.Menu();
        Start("belli47", "free", 0);
        // Mission 0 goes to Helipad05: before the stage and elsewhere, a landing is only a landing.
        Assert.Contains("text \"Fly through the RISKY point.\"", Land("belli47", "Helipad05"));
        Host.Run("touch belli47(Clone) hardcoreRing(Clone)", "call MissionController OnlyDisableMisionCanvas");
        Assert.Contains(StageClear.Replace(": active", ": inactive"), Land("belli47", "Helipad03"));
        Assert.Contains("text \"Congratulations, mission completed.\"", Land("belli47", "Helipad05"));
        Assert.Equal(2, PlayerPrefs.GetInt("belli47_free_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("belli47_free_1"));
        Assert.Contains("MenuController: inactive", Host.Run("wait 4.5", "show MenuController"));
        string menu = Host.Run("wait 1.5", "show MenuController", "show mission_1");
        Assert.Contains("MenuController: active", menu);
        Assert.Contains("mission_1: active, sprite none, isOn true", menu);

        // The goal of the V.I.P. (mission 18) is its helipad from the start; its landing opens the last mission.
        PlayerPrefs.SetInt("belli47_free_18", 1);
        Start("belli47", "free", 18);
        Assert.Contains("text \"Congratulations, mission completed.\"", Land("belli47", "Helipad00"));
        Assert.Equal(1, PlayerPrefs.GetInt("belli47_free_19"));
    }

    [Fact]
    public void ThePresidentsClockStopsWhenTheMissionIsCompletedOrFailed()
    {
        Host.Menu();
        PlayerPrefs.SetInt("belli47_free_2", 1);
        Start("belli47", "free", 2);
        // Landed in time: the clock stops, the HUD goes 5 s later and the menu comes back.
        string done = Land("belli47", "Helipad03") + Host.Run("show textVip", "wait 6", "show MenuController");
        Assert.Contains("Congratulations, mission completed.", done);
        Assert.Matches("textVip: active, text \"Time left: [1-9]\\d:\\d\"", done);
        Assert.Contains("MenuController: active", done);
        Assert.DoesNotContain("Exception", done);
        // Crashed with time left, then revived: the clock runs on from where it stopped, and its end fails the mission again.
        Start("belli47", "free", 2);
        string revived = Host.Run("call MissionController OnlyDisableMisionCanvas", "set Slider 1", "wait 3", "touch belli47(Clone) Helipad00 20", "wait 4",
            "call MissionController onButtonWatchVideo", "wait 1", "show revivePanel", "wait 80", "show revivePanel");
        Assert.Contains("REVIVE MODE", revived);
        Assert.Contains("revivePanel: inactive", revived);
        Assert.Contains("revivePanel: active", revived.Substring(revived.IndexOf("revivePanel: inactive")));
    }

    [Fact]
    public void ACrashFailsTheMissionAndTheReviveCanBeTakenAgainOrTheGameEnds()
    {
        Host.Menu();
        Start("belli47", "free", 0);
        Host.Run("call MissionController OnlyDisableMisionCanvas", "set Slider 1", "wait 5.5");
        MissionController m = Mission;
        Vector3 saved = m.lastPos;
        string crash = Host.Run("touch belli47(Clone) Helipad02 20", "show setaFather", "show belli47(Clone)/Model", "wait 3", "show HudCanvas(Clone)", "show revivePanel", "wait 1", "show revivePanel");
        Assert.True(m.isFailed);
        Assert.NotNull(GameObject.Find("MainCamera").GetComponent<CameraShake>());
        foreach (string part in new[] { "setaFather: inactive", "Model: inactive", "HudCanvas(Clone): inactive", "revivePanel: inactive", "revivePanel: active" }) Assert.Contains(part, crash);

        string revived = Host.Run("call MissionController onButtonWatchVideo", "show revivePanel", "show HudCanvas(Clone)", "show belli47(Clone)/Model");
        Assert.Contains("REVIVE MODE", revived);
        foreach (string part in new[] { "revivePanel: inactive", "HudCanvas(Clone): active", "Model: active" }) Assert.Contains(part, revived);
        Transform heli = m.HelicopterInGame.transform;
        Assert.True(Vector3.Distance(heli.position, saved) < 0.1f);
        Assert.True(heli.rotation == Quaternion.identity);
        Host.Run("wait 1");
        Assert.True(heli.position.y > saved.y + 1f);

        // A hard contact with the goal helipad is a crash, not a landing; the revive is offered again.
        Host.Run("touch belli47(Clone) hardcoreRing(Clone)", "call MissionController OnlyDisableMisionCanvas");
        string again = Land("belli47", "Helipad05", 20) + Host.Run("wait 4.1", "show revivePanel");
        Assert.DoesNotContain("Congratulations", again);
        Assert.Contains("revivePanel: active", again);
        string menu = Host.Run("call MissionController onButtonGameOver", "show MenuController", "show refuel", "show mission_0");
        Assert.False(m.isFailed);
        foreach (string part in new[] { "MenuController: active", "refuel: active, sprite fuelImg_9", "mission_0: active, sprite none, isOn true" }) Assert.Contains(part, menu);

        // A revive with a new helicopter: the camera, the engine and the saved on-screen stick go to it, and its HUD is the one that the next crash hides.
        PlayerPrefs.SetInt("Control", 1);
        Start("belli47", "free", 0);
        Host.Run("call MissionController OnlyDisableMisionCanvas", "set Slider 1", "wait 5.5", "touch belli47(Clone) Helipad02 20", "wait 4.1");
        saved = m.lastPos;
        Assert.Contains("Manche: active", Host.Run("call MissionController revive", "show Manche", "wait 1"));
        heli = m.HelicopterInGame.transform;
        Assert.Same(Object.FindObjectOfType<Joystick>(), heli.GetComponent<ChopperController>().joystick);
        Assert.Same(heli, Object.FindObjectOfType<CameraFly>().transform.root);
        Assert.True(heli.position.y > saved.y + 1f);
        Assert.Contains("HudCanvas(Clone): inactive", Host.Run("touch belli47(Clone) Helipad02 20", "wait 3.1", "show HudCanvas(Clone)"));
        Assert.Single(EngineHost.Objects, g => g.name == "HudCanvas(Clone)");
    }

    [Fact]
    public void ThePauseMenuStopsTheGameZoomsTheMapSwitchesTheControlsAndLeavesOrResumes()
    {
        Host.Menu();
        Host.Run("call MenuController Gamestart", "wait 0.1", "call MissionController OnlyDisableMisionCanvas", "set Slider 1", "wait 4", "call HudCanvas(Clone) PauseEnable");
        Transform heli = Mission.HelicopterInGame.transform;
        Vector3 at = heli.position;
        Host.Run("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(heli.position == at);

        // Two zoom steps: the second press on a side does nothing, and the button of the end reached is dimmed.
        pausescript pause = Object.FindObjectOfType<pausescript>();
        Vector2 size = pause.map.sizeDelta;
        Host.Run("call PauseMenu PlusMap", "call PauseMenu PlusMap");
        Assert.True(pause.map.sizeDelta == size * 1.8f && pause.plusbtn.color.a == 0.5f && pause.minusbtn.color.a == 1f);
        Host.Run("call PauseMenu MinusMap", "call PauseMenu MinusMap");
        Assert.True(pause.map.sizeDelta == size && pause.plusbtn.color.a == 1f && pause.minusbtn.color.a == 0.5f);

        // The controls panel applies the saved choice (tilt at first); the joystick hands the stick to the helicopter.
        string controls = Host.Run("call PauseMenu ControlsActivatePanel", "show controlChangePanel", "show Manche", "call PauseMenu JoystickEnabled", "show Manche", "prefs Control");
        foreach (string part in new[] { "controlChangePanel: active", "Manche: inactive", "Manche: active", "Control = 1" }) Assert.Contains(part, controls);
        Assert.Same(Object.FindObjectOfType<Joystick>(), heli.GetComponent<ChopperController>().joystick);
        Assert.Contains("Manche: inactive", Host.Run("call PauseMenu AcceleromterEnabled", "show Manche"));
        Assert.False(Mission.joystickenabled);

        // Back to the menu asks first: no stays paused, resume goes on flying.
        string leave = Host.Run("call PauseMenu BackToMenu", "show leavepanel", "show controlChangePanel", "call PauseMenu Notomenu", "show leavepanel", "call PauseMenu ResumeGame", "show PauseMenu", "wait 1");
        foreach (string part in new[] { "leavepanel: active", "controlChangePanel: inactive", "leavepanel: inactive", "PauseMenu: inactive" }) Assert.Contains(part, leave);
        Assert.True(heli.position.y > at.y + 0.5f);
        string menu = Host.Run("call HudCanvas(Clone) PauseEnable", "call PauseMenu BackToMenu", "call PauseMenu Yestomenu", "wait 0.1", "show MenuController");
        Assert.Contains("MenuController: active", menu);
        Assert.False(MissionController.Ingame);
    }

    [Fact]
    public void TheBackKeyClosesTheTextThenPausesThenClosesEachPanelThenResumes()
    {
        Host.Menu();
        Host.Run("call MenuController Gamestart", "wait 0.1");
        string[] back = { "key Escape", "show MissionCanvas", "show PauseMenu", "show leavepanel", "show controlChangePanel" };
        string shown = Host.Run(back);
        Assert.Contains("MissionCanvas: inactive", shown);
        Assert.Contains("PauseMenu: inactive", shown);
        Assert.Contains("PauseMenu: active", Host.Run(back));
        Assert.Equal(0f, Time.timeScale);
        shown = Host.Run(new[] { "call PauseMenu BackToMenu" }.Concat(back).ToArray());
        Assert.Contains("leavepanel: inactive", shown);
        Assert.Contains("PauseMenu: active", shown);
        shown = Host.Run(new[] { "call PauseMenu ControlsActivatePanel" }.Concat(back).ToArray());
        Assert.Contains("controlChangePanel: inactive", shown);
        Assert.False(Object.FindObjectOfType<pausescript>().controlEnabled);
        Assert.Contains("PauseMenu: inactive", Host.Run(back));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PackZonesOfferTheirPackInFlightAndBuyingIsAnsweredUnpaid()
    {
        Host.Menu();
        Host.Run("call MenuController Gamestart", "wait 0.1", "call MissionController OnlyDisableMisionCanvas", "wait 0.1");
        // Zone, the pack it offers, its picture; the army zone first, before any other pack has been offered.
        foreach (string[] z in new[] { "CheckBuyArmyPack army 0", "CheckBuyPack coastguard 1", "BuyPackRescue coastguard 1",
            "CheckBuyTransportPack transport 2", "CheckBuyTvNewsPack tvnews 3" }.Select(s => s.Split(' ')))
        {
            Mission.txtPriceMission.text = "";
            string shown = Host.Run("touch belli47(Clone) " + z[0], "show PromotionCanvas", "show buyMissionsBtn", "show txtPriceMission", "call MissionController BuyMissionInGame");
            foreach (string part in new[] { "PromotionCanvas: active", "sprite buyMissionsImg_" + z[2], "text \"$0.99\"", "purchase of com.studio.helicopter." + z[1] + " failed" })
                Assert.Contains(part, shown);
            Assert.Contains("PromotionCanvas: inactive", Host.Run("leave belli47(Clone) " + z[0], "show PromotionCanvas"));
            Assert.Equal(0, PlayerPrefs.GetInt("com.studio.helicopter." + z[1]));
        }
    }
}

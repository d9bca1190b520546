using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the jobs rest on, where the job tests do not reach them: fuel bounds and refills, the cockpit's
// digital readouts, mission states on a replay, and contacts that must not crash the helicopter.
public class RuleTests
{
    static MissionController Mission { get { return UnityEngine.Object.FindObjectOfType<MissionController>(); } }

    // A readout as shown, left to right: its lit slots, "-" for the minus sign.
    static string Readout(string name)
    {
        Transform t = GameObject.Find(name).transform;
        return string.Concat(new[] { "imgNegativo", "imgDezenaMilhar", "imgMilhar", "imgCentena", "imgDezena", "imgNumero" }
            .Select(s => t.Find(s).GetComponent<Image>()).Where(i => i.enabled).Select(i => i.sprite.name == "negative" ? "-" : i.sprite.name.Split('_')[1]));
    }

    [Fact]
    public void FuelStaysWithinNoneAndFullAndTheHoursAwayRefillItBeforeAGame()
    {
        Host.Menu();
        PelroVex.SetRewardCount(15);
        Assert.Equal(10, PelroVex.GetRewardCount());
        PelroVex.SetRewardCount(-3);
        Assert.Equal(0, PelroVex.GetRewardCount());
        // Off the Standard platform an empty tank still plays, and the spent unit leaves it at none.
        PublishSettingsController.publishingPlatform = new PublishingPlatform { bundleID = "com.studio.helicopter", platformType = PublishingPlatform.PlatformType.Paid };
        Assert.Contains("scheduled 1 in 36000 s", Host.Run("call MenuController Gamestart", "wait 0.1"));
        Assert.True(MissionController.Ingame);
        Assert.Equal(0, PelroVex.GetRewardCount());

        // Back on the Standard platform, ten hours away refill the tank when Play is pressed, before it spends one.
        PublishSettingsController.publishingPlatform = new PublishingPlatform { bundleID = "com.studio.helicopter" };
        Host.Run("call MissionController OnlyDisableMisionCanvas", "call MissionController onButtonGameOver", "wait 0.5");
        PlayerPrefs.SetString("PUSHTIME", DateTime.Now.AddHours(-10.1).ToFileTime().ToString());
        string played = Host.Run("call MenuController Gamestart", "wait 0.1", "show offerFuel");
        Assert.Contains("offerFuel: inactive", played);
        Assert.True(MissionController.Ingame);
        Assert.Equal(9, PelroVex.GetRewardCount());
    }

    [Fact]
    public void AutopilotReadoutsShowZeroAsThreeZerosNegativesUnpaddedAndTheHeadingWraps()
    {
        Host.Menu();
        Host.Run("call MenuController Gamestart", "wait 0.1", "call MissionController OnlyDisableMisionCanvas", "set options true",
            "call HUDBotoes clicked options", "wait 0.6");
        foreach (string name in new[] { "IAS", "heading", "verticalSpeed", "altitude" }) Assert.Equal("000", Readout(name));
        Host.Run("call HUDAutoPilot setVerticalSpeed false", "call HUDAutoPilot stopUpdate");
        Assert.Equal("-100", Readout("verticalSpeed"));
        Host.Run("call HUDAutoPilot setHeading false", "call HUDAutoPilot stopUpdate");
        Assert.Equal("359", Readout("heading"));
        Host.Run("call HUDAutoPilot setVerticalSpeed true", "call HUDAutoPilot stopUpdate");
        Assert.Equal("000", Readout("verticalSpeed"));
    }

    [Fact]
    public void ReplayingADoneMissionKeepsItAndTheNextDoneAndOnlyTheFirstHardContactInAMissionCrashes()
    {
        Host.Menu();
        PlayerPrefs.SetInt("belli47_free_18", 2);
        PlayerPrefs.SetInt("belli47_free_19", 2);
        Host.Run("call MenuController SelectMissionsMenu mission_18", "call MenuController Gamestart", "wait 0.1");
        Assert.Contains("mission completed", MissionTests.Land("belli47", "Helipad00"));
        Assert.Equal(2, PlayerPrefs.GetInt("belli47_free_18"));
        Assert.Equal(2, PlayerPrefs.GetInt("belli47_free_19"));
        // The mission is over: a hard contact before the menu comes back is no crash.
        Assert.Contains("Model: active", Host.Run("touch belli47(Clone) Helipad00 20", "wait 0.1", "show belli47(Clone)/Model"));
        Assert.False(Mission.isFailed);

        Host.Run("wait 6", "call MenuController SelectMissionsMenu mission_0", "call MenuController Gamestart", "wait 0.1",
            "call MissionController OnlyDisableMisionCanvas", "set Slider 1", "wait 2", "touch belli47(Clone) Helipad02 20", "wait 0.1",
            "leave belli47(Clone) Helipad02", "touch belli47(Clone) Helipad02 20", "wait 0.1");
        Assert.True(Mission.isFailed);
        Assert.Single(GameObject.Find("MainCamera").GetComponents<CameraShake>());
    }
}

/*
 * Drives GameScene's menu through the host's text commands, then checks what the scripts print,
 * the PlayerPrefs they write and the objects left in the scene. Most tests begin with Host.Menu.
 * The two whose PlayerPrefs must outlive a start use StartWith and Restart with a temporary file,
 * which is deleted in a finally block. The assertions match printed lines such as "name: active,
 * sprite x" and "key = value", so they depend on the exact wording of the show and prefs commands.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of GameScene's menu, driven through the host's commands.
public class MenuTests
{
    /// <summary>
    /// Looked up on every use, so that after a restart it finds the controller of the new scene
    /// rather than one held from an earlier start.
    /// </summary>
    static MenuController Menu { get { return UnityEngine.Object.FindObjectOfType<MenuController>(); } }
    static MissionController Missions { get { return UnityEngine.Object.FindObjectOfType<MissionController>(); } }

    // A start up to the menu that keeps PlayerPrefs in a file, as the play host does: a later start reads them back.
    static void StartWith(string prefs)
    {
        // Takes the same steps as Host.Start, with PrefsFile set between the reset and the scene
        // load, so the splash's first reads already see the saved file.
        Game.Fresh();
        EngineHost.PrefsFile = prefs;
        Scenes.Register();
        EngineHost.LoadScene("Splash");
        EngineHost.Run(0.1f);
        // Host.Run returns what was printed and clears the buffer, so the splash's output is
        // thrown away here.
        Host.Run("wait 8");
    }

    static void Restart(string prefs)
    {
        // Saves first, so the values set during the test are in the file when StartWith resets
        // everything and reads them back.
        PlayerPrefs.Save();
        StartWith(prefs);
    }

    [Fact]
    public void MenuStartWritesTheMissionKeysOnceAndBringsBackTheLastChoices()
    {
        // GetTempFileName creates an empty file, so the first start finds no saved prefs and
        // writes the mission keys itself.
        string prefs = Path.GetTempFileName();
        try
        {
            StartWith(prefs);
            // Two helicopters by six styles: after a first start, each mission's entry 0 is 1 and
            // its entry 19 is 0.
            foreach (string heli in new[] { "belli47", "ah64" })
                foreach (string style in new[] { "free", "army", "coastguard", "transport", "tvnews", "tour" })
                {
                    Assert.Equal(1, PlayerPrefs.GetInt(heli + "_" + style + "_0"));
                    Assert.Equal(0, PlayerPrefs.GetInt(heli + "_" + style + "_19"));
                }
            string first = Host.Run("show refuel", "show buyMissionsTxt0");
            Assert.Contains("refuel: active, sprite fuelImg_10", first);
            Assert.Contains("buyMissionsTxt0: active, text \"$0.99\"", first);

            // A completed army purchase, played by the test, so that choosing mission_army is
            // allowed and gets saved.
            InAppManager.finished("com.studio.helicopter.army");
            Host.Run("call MenuController SelectHelicopter ah64", "wait 0.5", "call MenuController SelectMissionStyleMenu mission_army");
            // Written after the choices, so the restart checks two things: a set value survives,
            // and the menu does not overwrite an existing key with its starting 1.
            PlayerPrefs.SetInt("ah64_army_0", 2);
            Restart(prefs);
            Assert.Equal(2, PlayerPrefs.GetInt("ah64_army_0"));
            Assert.Equal("ah64", Missions.currentHelicopter.name);
            string later = Host.Run("show btnStyleMission", "prefs lastmission", "show buyMissionsImg0", "show buyMissionsTxt1");
            Assert.Contains("btnStyleMission: active, sprite MissionBtnImg_1", later);
            Assert.Contains("lastmission = mission_1", later);
            Assert.Contains("buyMissionsImg0: active, sprite imgBuyOwned_1", later);
            Assert.Contains("buyMissionsTxt1: active, text \"$0.99\"", later);
        }
        finally { File.Delete(prefs); }
    }

    [Fact]
    public void SelectingAHelicopterReplacesTheMenuCopyAndReloadsItsMissions()
    {
        Host.Menu();
        // As after every SelectHelicopter in these tests, half a second passes before the scene is
        // checked; Assert.Single also proves that the old menu copy is gone.
        string shown = Host.Run("call MenuController SelectHelicopter ah64", "wait 0.5", "show btnPlayText", "prefs LastHelicopter");
        Assert.Equal("ah64", Assert.Single(GameObject.FindGameObjectsWithTag("HelicopterStatic")).name);
        Assert.Equal("ah64", Missions.selectedMission.nameHel);
        Assert.Contains("btnPlayText: active, text \"$0.99\"", shown);
        // The helicopter is saved as the index 1, not by its name.
        Assert.Contains("LastHelicopter = 1", shown);
    }

    [Fact]
    public void AFreeStyleListsItsMissionsAndOneNotOwnedOnlyStartsItsPurchase()
    {
        Host.Menu();
        string free = Host.Run("call MenuController SelectMissionStyleMenu mission_free", "show styleMissionsBtn3", "show textMissions3");
        // belli47/free/Mission_3 is ExtinguishFire.
        Assert.Contains("styleMissionsBtn3: active, sprite styleMissionsImg_9", free);
        Assert.Contains("EXTINGUISH", free);

        // The army style is not owned after a plain Host.Menu, so choosing a mission in it only
        // starts the army purchase. That purchase fails, and both the saved style and the selected
        // mission stay on free.
        string army = Host.Run("call MenuController SelectMissionStyleMenu mission_army", "call MenuController SelectMissionsMenu mission_0",
            "show btnStyleMission", "prefs laststylemission");
        Assert.Contains("purchase of com.studio.helicopter.army failed", army);
        Assert.Contains("btnStyleMission: active, sprite MissionBtnImg_0", army);
        Assert.Contains("laststylemission = mission_free", army);
        Assert.Equal("free", Missions.selectedMission.missionType);
    }

    [Fact]
    public void SelectingAMissionTakesItsHelipadsAndGoalFromItsFile()
    {
        Host.Menu();
        // Each line is split on '=' and its last part is kept. Entries 4, 5 and 6 are then
        // compared with the start helipad, the goal helipad and the final mission id.
        string[] file = File.ReadAllLines(Path.Combine(Game.Root, "Assets", "Resources", "Missions", "belli47", "free", "Mission_3.txt"))
            .Select(l => l.Split('=').Last()).ToArray();
        string shown = Host.Run("call MenuController SelectMissionsMenu mission_3", "show fadeBtns3", "show fadeBtns0", "prefs lastmission");
        Assert.Equal(file[4], Missions.Helipads[Menu.helipadId].name);
        Assert.Equal(file[5], Missions.Helipads[Missions.helipadIdFinal].name);
        Assert.Equal(int.Parse(file[6]), Missions.missionIdFinal);
        Assert.Contains("fadeBtns3: active, sprite fadeBtnsImg_1", shown);
        Assert.Contains("fadeBtns0: inactive", shown);
        Assert.Contains("lastmission = mission_3", shown);
    }

    [Fact]
    public void WeatherStepsThroughClearAndFourWeathersAndTimeAlternates()
    {
        Host.Menu();
        AudioSource sound = Missions.currentHelicopter.GetComponent<AudioSource>();
        string[] weathers = { "Rain", "HeavyRain", "Snow", "HeavySnow" };
        // Five presses starting from clear: w % 5 gives 1 to 4 for the weathers and 0 on the
        // fifth, which is clear again. For example, w = 2 expects HeavyRain, skybox_4 and the
        // heavyRain clip, and w = 5 expects no weather object, skybox_0 and silence.
        for (int w = 1; w <= 5; w++)
        {
            Host.Run("call MenuController ChangeWeather true");
            GameObject[] placed = GameObject.FindGameObjectsWithTag("Weather");
            Assert.Equal(w % 5, PlayerPrefs.GetInt("gameWeather"));
            Assert.Equal(w < 5, sound.isPlaying);
            if (w == 5) { Assert.Empty(placed); Assert.Equal("skybox_0", RenderSettings.skybox.name); continue; }
            Assert.Equal(weathers[w - 1] + "(Clone)", Assert.Single(placed).name);
            Assert.Equal(w % 2 == 0 ? "skybox_4" : "skybox_2", RenderSettings.skybox.name);
            Assert.Equal(w % 2 == 0 ? "heavyRain" : "rain", sound.clip.name);
        }
        // The fifth press left the weather clear, so night shows weatherImg_5 and skybox_1. Three
        // presses in all leave gameTime at 1, since it alternates.
        string night = Host.Run("call MenuController ChangeTime", "show btnTime", "show btnWeather", "prefs gameTime");
        Assert.Contains("btnTime: active, sprite timeImg_1", night);
        Assert.Contains("btnWeather: active, sprite weatherImg_5", night);
        Assert.Equal("skybox_1", RenderSettings.skybox.name);
        Assert.Contains("gameTime = 1", Host.Run("call MenuController ChangeTime", "call MenuController ChangeTime", "prefs gameTime"));
    }

    [Fact]
    public void PlayStartsAnOpenMissionForOneFuelAndNothingElse()
    {
        Host.Menu();
        // Neither refused start spends fuel: the first is refused for fuel-free reasons and the
        // second because ah64 is not owned, so the count stays at 10.
        string refused = Host.Run("call MenuController SelectMissionsMenu mission_3", "call MenuController Gamestart",
            "call MenuController SelectHelicopter ah64", "wait 0.5", "call MenuController Gamestart", "prefs REWARDED_COUNT");
        Assert.Contains("purchase of com.studio.helicopter.ah64 failed", refused);
        Assert.Contains("REWARDED_COUNT = 10", refused);
        // With no fuel left, Gamestart opens the fuel offer instead of starting a mission.
        PlayerPrefs.SetInt("REWARDED_COUNT", 0);
        Assert.Contains("offerFuel: active", Host.Run("call MenuController SelectHelicopter belli47", "wait 0.5", "call MenuController Gamestart", "show offerFuel"));
        Assert.False(MissionController.Ingame);

        // From 8 units, a start spends exactly one, leaving 7. It also schedules a local
        // notification 10800 s, or three hours, ahead.
        PlayerPrefs.SetInt("REWARDED_COUNT", 8);
        string played = Host.Run("call MenuController Gamestart", "wait 1", "show MissionCanvas/Text", "prefs REWARDED_COUNT");
        Assert.Contains("LocalNotification: scheduled 1 in 10800 s", played);
        Assert.Contains("REWARDED_COUNT = 7", played);
        Assert.Contains("MissionCanvas/Text: active, text \"Fly through the RISKY point.\"", played);
        // The helicopter must appear within 2 units of the helipad whose index the menu chose.
        Vector3 pad = Missions.Helipads[Missions.menuController.helipadId].transform.position;
        Assert.True(Vector3.Distance(pad, Missions.HelicopterInGame.transform.position) < 2f);
    }

    [Fact]
    public void FuelComesFromAVideoAndBackAfterItsHours()
    {
        string prefs = Path.GetTempFileName();
        try
        {
            StartWith(prefs);
            // From 6 units, the watched video adds one, giving 7 and fuelImg_7. The full refuel
            // purchase fails and adds nothing.
            PlayerPrefs.SetInt("REWARDED_COUNT", 6);
            string watched = Host.Run("call MenuController BuyFuel", "call MenuController promoWatchFuel", "wait 1",
                "show offerFuel", "show refuel", "call MenuController BuyFuel", "call MenuController promoTotalRefuel", "prefs REWARDED_COUNT");
            Assert.Contains("Rewarded Listener | adState: incentivized_result_complete", watched);
            Assert.Contains("offerFuel: inactive", watched);
            Assert.Contains("refuel: active, sprite fuelImg_7", watched);
            Assert.Contains("purchase of com.studio.helicopter.fullgas failed", watched);
            Assert.Contains("REWARDED_COUNT = 7", watched);

            Host.Run("call MenuController Gamestart");
            // PUSHTIME is stored as a FileTime string. At 3.5 hours back, the restart keeps the 6
            // left after the start spent one; at 4.5 hours back, the count returns to 10.
            PlayerPrefs.SetString("PUSHTIME", DateTime.Now.AddHours(-3.5).ToFileTime().ToString());
            Restart(prefs);
            Assert.Equal(6, PelroVex.GetRewardCount());
            PlayerPrefs.SetString("PUSHTIME", DateTime.Now.AddHours(-4.5).ToFileTime().ToString());
            Restart(prefs);
            Assert.Equal(10, PelroVex.GetRewardCount());
            Assert.Contains("refuel: active, sprite fuelImg_10", Host.Run("show refuel"));
        }
        finally { File.Delete(prefs); }
    }

    [Fact]
    public void OfferButtonsStartPurchasesOnlyForWhatIsNotOwned()
    {
        Host.Menu();
        // Every offer button is pressed while nothing is owned, so each one starts a purchase that
        // fails; restore and close come last.
        string offers = Host.Run("call MenuController showOffers", "show offersObj", "call MenuController buyCivil", "call MenuController buyArmy",
            "call MenuController buySpecial", "call MenuController buyService", "call MenuController buyPremium", "call MenuController buyAllGame",
            "call MenuController restoreGame", "call MenuController closeOffers", "show offersObj");
        foreach (string id in new[] { "pack_civil", "pack_army", "pack_special", "pack_service", "premium", "packall" })
            Assert.Contains("purchase of com.studio.helicopter." + id + " failed", offers);
        Assert.Contains("UNIBILL Transactions restored.", offers);
        // Comparing the positions of the two lines proves the panel was open before closeOffers,
        // not just that both states appear somewhere.
        Assert.True(offers.IndexOf("offersObj: active") < offers.IndexOf("offersObj: inactive"));

        // Once pack_civil and premium are owned, their buttons show the owned picture and do
        // nothing when pressed, so no "purchase of" line appears at all.
        InAppManager.finished("com.studio.helicopter.pack_civil");
        InAppManager.finished("com.studio.helicopter.premium");
        string owned = Host.Run("call MenuController showOffers", "show pack_civil", "call MenuController buyCivil", "call MenuController buyPremium");
        Assert.Contains("pack_civil: active, sprite imgBuyOwnedPromotion_1", owned);
        Assert.DoesNotContain("purchase of", owned);
    }

    [Fact]
    public void BackKeyClosesThePanelsInTurnThenAsksToQuit()
    {
        Host.Menu();
        string shown = Host.Run("call MenuController showOffers", "call MenuController BuyFuel",
            "key Escape", "show offersObj", "show offerFuel", "key Escape", "show offerFuel", "show QuitGameScript",
            "key Escape", "show QuitGameScript", "key Escape", "show QuitGameScript", "key Escape");
        // Keeps only the "name: state" lines and cuts each at the first comma so sprite details
        // drop, giving one entry per show, in order.
        string[] states = shown.Split('\n').Where(l => l.Contains(": ")).Select(l => l.Split(',')[0].Trim()).ToArray();
        // The first Escape closes only the offers and the second closes the fuel offer. The third
        // opens the quit panel, the fourth closes it, and the fifth opens it again.
        Assert.Equal(new[] { "offersObj: inactive", "offerFuel: active", "offerFuel: inactive", "QuitGameScript: inactive",
            "QuitGameScript: active", "QuitGameScript: inactive" }, states);
        // No Escape quits by itself; only QuitGame sets QuitRequested.
        Assert.False(EngineHost.QuitRequested);
        Host.Run("call QuitGameScript QuitGame");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void MenuViewsSwayDriftAndSwitchEveryEightySeconds()
    {
        Host.Menu();
        // The camera's parent is the view being swayed. The MoveFoward object is expected to lose
        // more than 1.5 in local z over ten seconds.
        Transform camera = UnityEngine.Object.FindObjectOfType<GameCameraMenu>().transform;
        Transform dolly = UnityEngine.Object.FindObjectOfType<MoveFoward>().transform;
        Assert.Equal("HeadMovementMenu0", camera.parent.name);
        Vector3 turn = camera.parent.localEulerAngles;
        float start = dolly.localPosition.z;
        Host.Run("wait 10");
        Assert.NotEqual(turn, camera.parent.localEulerAngles);
        Assert.True(dolly.localPosition.z < start - 1.5f);
        // changeCamera moves on to the next view at once. Seventy more seconds make eighty since
        // the menu opened and bring view 2, and by then z is back above start − 1.5, which the
        // first drift had passed.
        Host.Run("call HeadMovementMenu0 changeCamera");
        Assert.Equal("HeadMovementMenu1", camera.parent.name);
        Host.Run("wait 70");
        Assert.Equal("HeadMovementMenu2", camera.parent.name);
        Assert.True(dolly.localPosition.z > start - 1.5f);
    }
}

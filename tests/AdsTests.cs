/*
 * Tests of ads, rewarded fuel, billing and fuel reminders, driven through the host's commands and
 * checked mostly against the text the game prints. Host.Menu and Host.Start bring the game up,
 * Host.Run runs scripted commands and returns what they printed, and Game.Printed collects printed
 * text between checks. Where a test has to know whether the game was paused when something
 * happened, the console is redirected to ScaleLog, which stamps every line with the time scale of
 * that moment. Purchases are fed in through InAppManager.finished with bundle ids from Id, and the
 * results are read back from PlayerPrefs and PelroVex.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdsTests
{
    // Each printed line with the time scale in force when it was printed.
    class ScaleLog : StringWriter
    {
        /// <summary>
        /// Time.timeScale is read at the moment of printing, so a line printed while paused starts
        /// with "0 " and one printed while running with "1 ", as in "0 PelroVex
        /// InterstitialFinished()".
        /// </summary>
        public override void WriteLine(string s) { base.WriteLine(Time.timeScale + " " + s); }
    }

    /// <summary>
    /// Gives the bundle id that the purchase messages print and that InAppManager.finished and the
    /// PlayerPrefs ownership keys below use.
    /// </summary>
    static string Id(string product) { return InAppManager.GetProductBundleId(product); }

    [Fact]
    public void InterstitialsComeOnEverySecondCallWithAVideoAtTheEighth()
    {
        // Only PelroVex is created, and one engine step lets it start before any ad is asked for.
        Game.Fresh();
        new GameObject("PelroVex").AddComponent<PelroVex>();
        EngineHost.Step();
        // Reading the printed text here keeps the startup output out of the first call's check.
        Game.Printed();
        // For each of the eight calls in turn: calls 1, 3, 5 and 7 show nothing, 2, 4 and 6 show
        // an interstitial, and call 8 shows a video instead, with the time scale back at 1 after
        // each one.
        for (int call = 1; call <= 8; call++)
        {
            PelroVex.ShowInterstitial();
            string printed = Game.Printed();
            bool interstitial = printed.Contains("Interstitial Listener | adState: show");
            Assert.Equal(call == 2 || call == 4 || call == 6, interstitial);
            Assert.Equal(call == 8, printed.Contains("Video Listener | adState: show"));
            Assert.Equal(1f, Time.timeScale);
        }

        // The refetch that each shown ad starts fails while the ad is on screen: the game resumes once, as the ad hides.
        Heyzap.HeyzapAds.noFill = true;
        // Each format gets a fresh ScaleLog, so the counts and orders below see only that one
        // call's output.
        foreach (string format in new[] { "Video", "Interstitial" })
        {
            ScaleLog log = new ScaleLog();
            Console.SetOut(log);
            if (format == "Video") PelroVex.ShowVideo(); else PelroVex.ShowInterstitial();
            // The fetch failure is printed while the time scale is 1.
            Assert.Contains("1 PelroVex TGHeyZap " + format + " Listener | adState: fetch_failed", log.ToString());
            // The failed refetch must not bring a second resume: "ResumeGame" appears exactly
            // once.
            Assert.Equal(1, Game.Count(log.ToString(), "ResumeGame"));
            // The finish is printed while still paused (0), and ResumeGame follows it on the very
            // next line at scale 1. Both the video and the interstitial are expected to print
            // InterstitialFinished().
            Assert.Contains("0 PelroVex InterstitialFinished()\n1 PelroVex ResumeGame()", log.ToString());
        }
    }

    [Fact]
    public void RewardedAdPausesTheGameThenGivesOneFuelInTheMenuAndTheReviveInAFailedMission()
    {
        // The menu starts with a full count of 10, and asking for fuel at that count leaves it at
        // 10.
        Host.Menu();
        Assert.Equal(10, PelroVex.GetRewardCount());
        Host.Run("call MenuController promoWatchFuel");
        Assert.Equal(10, PelroVex.GetRewardCount());
        // With the count at 4 there is room for the reward.
        PelroVex.SetRewardCount(4);
        ScaleLog log = new ScaleLog();
        Console.SetOut(log);
        Host.Run("call MenuController promoWatchFuel");
        Assert.Contains("0 PelroVex TGHeyZap Rewarded Listener | adState: incentivized_result_complete", log.ToString());
        // The ad completes while paused (0), and the reward is applied in UPDATE MODE once time
        // runs again (1), raising the count from 4 to 5.
        Assert.Contains("1 InAppManager REWARDED --> UPDATE MODE", log.ToString());
        Assert.Equal(5, PelroVex.GetRewardCount());
        // Loading the Splash scene again must not reset the earned fuel: the count stays at 5.
        EngineHost.LoadScene("Splash");
        EngineHost.Run(0.1f);
        Assert.Equal(5, PelroVex.GetRewardCount());

        Host.Menu();
        Host.Run("call MenuController Gamestart", "wait 1", "call MissionController OnlyDisableMisionCanvas",
            "call MissionController MissionFailed", "wait 5");
        // In a failed mission the same reward call switches to REVIVE MODE and closes the revive
        // panel, and the time scale is back at 1 afterwards.
        string printed = Host.Run("call MissionController onButtonWatchVideo", "show revivePanel");
        Assert.Contains("InAppManager REWARDED --> REVIVE MODE", printed);
        Assert.Contains("revivePanel: inactive", printed);
        Assert.Equal(9, PelroVex.GetRewardCount());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BannerReportsReadyAndShowsInAMission()
    {
        // At startup the banner is shown and reported ready.
        Host.Start();
        Assert.Contains("Banner Listener | adState: show", Game.Printed());
        Assert.True(PelroVex.isReadyBanner());
        Host.Run("wait 8");
        string printed = Host.Run("call MenuController Gamestart");
        // Starting a mission prints TGHeyZap ShowAds() directly followed by the banner's show, and
        // the banner height reads 50.
        Assert.Contains("TGHeyZap ShowAds()\nPelroVex TGHeyZap Banner Listener | adState: show", printed);
        Assert.Equal(50f, PelroVex.GetBannerHeight());
    }

    [Fact]
    public void AdsTestScreenFollowsReadinessAndShowsEachFormat()
    {
        // On the AdsTest scene the mediation test suite opens, and each of the four formats gets a
        // checkmark.
        Host.Start("AdsTest");
        Assert.Contains("Heyzap: mediation test suite opened", Game.Printed());
        foreach (string format in new[] { "banner", "interstitial", "video", "rewarded" })
            Assert.Contains(format + "Checkmark: active", Host.Run("show " + format + "Checkmark"));
        // A checkmark switched off by hand is active again within a second, so readiness is
        // checked again while the screen runs.
        GameObject.Find("bannerCheckmark").SetActive(false);
        Assert.Contains("bannerCheckmark: active", Host.Run("wait 1", "show bannerCheckmark"));
        // The "50" on the next line is the banner height, printed after the show.
        Assert.Contains("Banner Listener | adState: show | adTag: default\n50", Host.Run("call PelroVexTest ShowBanner"));
        // Two calls are needed here because, as in the first test, only every second call shows an
        // interstitial.
        Assert.Contains("Interstitial Listener | adState: show", Host.Run("call PelroVexTest ShowInterstitial", "call PelroVexTest ShowInterstitial"));
        Assert.Contains("Video Listener | adState: show", Host.Run("call PelroVexTest ShowVideo"));
        Assert.Contains("Rewarded Listener | adState: incentivized_result_complete", Host.Run("call PelroVexTest ShowRewarded"));
    }

    [Fact]
    public void BillingReadsTheInventoryAndPricesTheMenuOrSwitchesOffWithoutIt()
    {
        // With the resources present, the biller reports SUCCESS, lists the Premium item with its
        // price, and the menu price text reads "$0.99" once the menu is up.
        Host.Start();
        string printed = Game.Printed();
        Assert.Contains("onBillerReady:SUCCESS", printed);
        Assert.Contains("UNIBILL Available items:\nPremium - No ads, infinite fuel and every helicopter and mission. - USD - 4.99 - $4.99", printed);
        Assert.True(UnibillController.isReady);
        Assert.Contains("buyMissionsTxt0: active, text \"$0.99\"", Host.Run("wait 8", "show buyMissionsTxt0"));

        Game.Fresh();
        Scenes.Register();
        // The resources root points at a new, empty directory before Splash loads, so the billing
        // setup finds nothing: the controller is deactivated, never reports ready and prints no
        // onBillerReady.
        EngineHost.ResourcesRoot = Directory.CreateTempSubdirectory().FullName;
        EngineHost.LoadScene("Splash");
        EngineHost.Run(0.1f);
        Assert.Contains("UnibillController: inactive", Host.Run("show UnibillController"));
        Assert.DoesNotContain("onBillerReady", Game.Printed());
        Assert.False(UnibillController.isReady);
    }

    [Fact]
    public void EveryPurchaseIsAnsweredUnpaidAndNothingIsOwned()
    {
        Host.Menu();
        PelroVex.SetRewardCount(3);
        // Each menu action asks for one product, in the order of the list below: SelectHelicopter
        // for ah64, SelectMissionStyleMenu for army, the four buy calls for the packs,
        // promoTotalRefuel for fullgas, then premium and packall. restoreGame only restores.
        string printed = Host.Run("call MenuController SelectHelicopter ah64", "wait 1", "call MenuController Gamestart",
            "call MenuController SelectMissionStyleMenu mission_army", "call MenuController buyCivil", "call MenuController buyArmy",
            "call MenuController buySpecial", "call MenuController buyService", "call MenuController promoTotalRefuel",
            "call MenuController buyPremium", "call MenuController buyAllGame", "call MenuController restoreGame");
        foreach (string p in new[] { "ah64", "army", "pack_civil", "pack_army", "pack_special", "pack_service", "fullgas", "premium", "packall" })
            Assert.Equal(1, Game.Count(printed, "UNIBILL Purchase failed: " + Id(p) + "\n"));
        Assert.Contains("UNIBILL Transactions restored.", printed);
        Assert.DoesNotContain("Purchase OK", printed);
        // No failed purchase may leave an ownership key, reward fuel or premium state behind: the
        // count stays at 3, ads stay on, and infinite_fuel reads 0, the default of GetInt when the
        // key is missing.
        foreach (PurchasableItem item in Unibiller.AllPurchasableItems) Assert.False(PlayerPrefs.HasKey(item.Id), item.Id);
        Assert.Equal(3, PelroVex.GetRewardCount());
        Assert.True(PelroVex.ShouldShowAds());
        Assert.Equal(0, PlayerPrefs.GetInt("infinite_fuel"));
    }

    [Fact]
    public void CompletedPurchasesFillFuelAndOwnPacksProductsAndTheStoreTypesList()
    {
        Host.Menu();
        PelroVex.SetRewardCount(3);
        // A completed fullgas purchase fills the count from 3 to 10, and the refuel image shows
        // fuelImg_10.
        InAppManager.finished(Id("fullgas"));
        Assert.Equal(10, PelroVex.GetRewardCount());
        Assert.Contains("sprite fuelImg_10", Host.Run("show refuel"));

        // pack_army owns itself and ah64 but not belli47, which only pack_civil grants.
        InAppManager.finished(Id("pack_army"));
        Assert.Equal(1, PlayerPrefs.GetInt(Id("pack_army")));
        Assert.Equal(1, PlayerPrefs.GetInt(Id("ah64")));
        Assert.False(PlayerPrefs.HasKey(Id("belli47")));
        InAppManager.finished(Id("pack_civil"));
        Assert.Equal(1, PlayerPrefs.GetInt(Id("belli47")));
        InAppManager.finished(Id("pack_special"));
        InAppManager.finished(Id("pack_service"));
        // Both keys hold 0 or 1 here, so the bitwise AND is 1 only when both packs are owned (1 &
        // 1 = 1, 1 & 0 = 0).
        Assert.Equal(1, PlayerPrefs.GetInt(Id("pack_special")) & PlayerPrefs.GetInt(Id("pack_service")));

        // A single product owns only itself: coastguard leaves army unset.
        InAppManager.finished(Id("coastguard"));
        Assert.Equal(1, PlayerPrefs.GetInt(Id("coastguard")));
        Assert.False(PlayerPrefs.HasKey(Id("army")));

        // With the publishing platform set to Paid, refreshing the owned products grants the
        // includedOnPaid list (tour) and not the includedOnFree list (transport).
        PublishSettingsController.publishingPlatform = new PublishingPlatform { bundleID = "com.studio.helicopter", platformType = PublishingPlatform.PlatformType.Paid };
        InAppManager.instance.includedOnPaid = new[] { "tour" };
        InAppManager.instance.includedOnFree = new[] { "transport" };
        Host.Run("call MenuController atualizarOwnedProducts");
        Assert.Equal(1, PlayerPrefs.GetInt(Id("tour")));
        Assert.False(PlayerPrefs.HasKey(Id("transport")));
    }

    [Fact]
    public void PremiumAndBuyAllRemoveAdsAndBuyAllUnlocksEverything()
    {
        Host.Menu();
        PelroVex.SetRewardCount(3);
        // checkPA prints no PREMIUM line before the purchase.
        Assert.DoesNotContain("PREMIUM", Host.Run("call MenuController checkPA"));
        // After it, premium turns ads off, fills the count from 3 to 10 and sets infinite_fuel.
        InAppManager.finished(Id("premium"));
        Assert.Contains("UNIBILL YOU'RE PREMIUM!", Host.Run("call MenuController checkPA"));
        Assert.False(PelroVex.ShouldShowAds());
        Assert.Equal(10, PelroVex.GetRewardCount());
        Assert.Equal(1, PlayerPrefs.GetInt("infinite_fuel"));

        Host.Menu();
        // packall owns every purchasable item and also sets per-mission keys such as these two.
        InAppManager.finished(Id("packall"));
        foreach (PurchasableItem item in Unibiller.AllPurchasableItems) Assert.Equal(1, PlayerPrefs.GetInt(item.Id));
        Assert.Equal(1, PlayerPrefs.GetInt("ah64_tour_19") & PlayerPrefs.GetInt("belli47_army_7"));
        Assert.Equal(1, PlayerPrefs.GetInt("infinite_fuel"));
        // After packall a mission start shows the banner but skips TGHeyZap ShowAds(), unlike the
        // start checked in BannerReportsReadyAndShowsInAMission. The count stays at 10.
        string printed = Host.Run("call MenuController Gamestart");
        Assert.Contains("PelroVex ShowBanner()", printed);
        Assert.DoesNotContain("TGHeyZap ShowAds()", printed);
        Assert.Equal(10, PelroVex.GetRewardCount());
    }

    [Fact]
    public void StartingAGameWithMissingFuelSchedulesOneReminderForItsHours()
    {
        Host.Menu();
        Host.Run("call MenuController Gamestart");
        // Starting a game schedules exactly one reminder, due in 3600 s.
        Assert.Single(LocalNotification.Scheduled);
        Assert.Equal(3600, LocalNotification.Scheduled[0].delay);
        // A game over, then a wait, then a second start.
        Host.Run("wait 1", "call MissionController OnlyDisableMisionCanvas", "call MissionController onButtonGameOver", "wait 2");
        // The old reminder is cancelled before the new one is scheduled, so only one stays
        // pending, now due in 7200 s.
        Assert.Contains("LocalNotification: cancelled 1\nLocalNotification: scheduled 1 in 7200 s", Host.Run("call MenuController Gamestart"));
        Assert.Single(LocalNotification.Scheduled);
        Assert.Equal(7200, LocalNotification.Scheduled[0].delay);
    }
}

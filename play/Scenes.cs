using UnityEngine;

// The game's scenes, built in code: the objects and fields that the scripts look up, blank placeholders for art.
public static class Scenes
{
    // One livery material a helicopter, named after it: CustomAircraftController changes them (it finds them by name) and
    // each helicopter's Model renders with its own. Made anew at each start, as the game's assets load.
    public static Material[] Liveries;

    public static void Register()
    {
        Liveries = new[] { Build.Material("belli47"), Build.Material("ah64"), Build.Material("ufo") };
        EngineHost.RegisterScene("Splash", Splash);
        EngineHost.RegisterScene("Loading", Loading);
        EngineHost.RegisterScene("GameScene", GameScene);
        EngineHost.RegisterScene("AdsTest", AdsTest);
    }

    // The splash, and the objects that live across scenes (each keeps itself with DontDestroyOnLoad).
    static void Splash()
    {
        Build.Add<SplashController>("SplashController");
        Build.Add<PelroVex>("PelroVex");
        InAppManager inApp = Build.Add<InAppManager>("InAppManager");
        inApp.includedOnFree = new string[0];
        inApp.includedOnPaid = new string[0];
        inApp.includedOnPremium = new string[0];
        Build.Add<UnibillController>("UnibillController");

        Build.Add<CustomAircraftController>("CustomAircraftController").listOfAircraftMaterial = Liveries;

        ScreenFade fade = Build.Add<ScreenFade>("ScreenFade");
        fade.currentGUITexture = fade.gameObject.AddComponent<GUITexture>();
        fade.currentCamera = fade.gameObject.AddComponent<Camera>();
    }

    // The loading screen: its percentage text and spinner.
    static void Loading()
    {
        LoadingScene loading = Build.Add<LoadingScene>("LoadingScene");
        loading.completion = Build.Obj("completion", loading.gameObject).AddComponent<TextMesh>();
        loading.ajaxLoading = Build.Obj("ajaxLoading", loading.gameObject).transform;
    }

    // The game: the world, helicopters, HUD and missions (MissionScene), then the menu canvas over them.
    static void GameScene()
    {
        MissionScene.Build();
        MenuScene.Build();
    }

    // The ads test screen: a readiness checkmark for each ad format, and the mediation test suite.
    static void AdsTest()
    {
        if (Object.FindObjectOfType<PelroVex>() == null) Build.Add<PelroVex>("PelroVex");
        PelroVexTest test = Build.UI("PelroVexTest").AddComponent<PelroVexTest>();
        test.bannerCheckmark = Build.Image("bannerCheckmark", test.gameObject).gameObject;
        test.interstitialCheckmark = Build.Image("interstitialCheckmark", test.gameObject).gameObject;
        test.videoCheckmark = Build.Image("videoCheckmark", test.gameObject).gameObject;
        test.rewardedCheckmark = Build.Image("rewardedCheckmark", test.gameObject).gameObject;
        test.bannerPanel = (RectTransform)Build.UI("bannerPanel", test.gameObject).transform;
        Build.Add<TestBanners>("TestBanners");
    }
}

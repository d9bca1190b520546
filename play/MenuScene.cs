using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The GameScene's menu canvas: MenuController with the buttons, toggles, panels and sprites that it reads, the device
// back button and the quit panel. Built after MissionScene.Build(), whose MissionController and helicopters (TrueFlyHeli) it
// joins.
public static class MenuScene
{
    static readonly string[] styles = { "free", "army", "coastguard", "transport", "tvnews", "tour" };

    public static void Build()
    {
        MissionController missionController = Object.FindObjectOfType<MissionController>();

        // The helicopter shown in the menu sits on this pivot; its engine sound plays from the cube beside it.
        GameObject helicopterMenu = global::Build.Obj("HelicopterMenuScript");
        HelicopterMenuScript menuScript = helicopterMenu.AddComponent<HelicopterMenuScript>();
        menuScript.cubeHelicopter = global::Build.Obj("cubeHelicopter", helicopterMenu);
        GameObject cubeAudio = global::Build.Obj("CubehelToGetaudio", helicopterMenu);
        cubeAudio.AddComponent<AudioSource>();
        // The menu's views of it: MoveFoward drifts them, the enabled HeadMovementMenu<id> sways and holds the menu camera.
        GameObject dolly = global::Build.Obj("MoveFoward", helicopterMenu);
        dolly.AddComponent<MoveFoward>();
        for (int i = 0; i < 3; i++) global::Build.Obj("HeadMovementMenu" + i, dolly).AddComponent<HeadMovementMenu>().idCamera = i;
        global::Build.Add<GameCameraMenu>("GameCameraMenu", dolly).gameObject.AddComponent<Camera>();

        GameObject canvas = global::Build.UI("MenuController");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1280f, 720f);
        MenuController menu = canvas.AddComponent<MenuController>();
        missionController.menuController = menu;
        menu.TrueFlyHeli = MissionScene.Helicopters;
        menu.CubehelToGetaudio = cubeAudio;
        menu.helisound = new[] { global::Build.Clip("helicopterSound"), global::Build.Clip("ufoSound") };
        menu.shadowObject = global::Build.Obj("shadowObject");

        // Helicopter choice: a button a helicopter, named after it (the name is its product id and its prefab's name).
        menu.HelicoptersButton = global::Build.UI("HelicoptersButton", canvas);
        menu.btnBuyHelicopter = menu.TrueFlyHeli.Select(h => global::Build.Button(h.name, menu.HelicoptersButton).gameObject).ToArray();
        menu.imgBuyHelicopter = global::Build.Sprites("imgBuyHelicopter", 2);

        // Play, fuel, premium, offers, weather and time of day.
        menu.btnPlay = global::Build.Button("btnPlay", canvas).gameObject;
        menu.btnPlayText = global::Build.Text("btnPlayText", menu.btnPlay);
        menu.imgBtnPlay = global::Build.Sprites("imgBtnPlay", 2);
        menu.refuel = global::Build.Button("refuel", canvas);
        menu.fuelImg = global::Build.Sprites("fuelImg", 11);
        menu.btnRefuel = global::Build.Button("btnRefuel", canvas).gameObject;
        menu.imageFuelBg = global::Build.Image("imageFuelBg", canvas).gameObject;
        menu.subObj = global::Build.Button("subObj", canvas).gameObject;
        menu.checkMarkSub = global::Build.Image("checkMarkSub", menu.subObj, false).gameObject;
        menu.btnOffers = global::Build.Button("btnOffers", canvas).gameObject;
        menu.btnWeather = global::Build.Button("btnWeather", canvas);
        menu.weatherImg = global::Build.Sprites("weatherImg", 6);
        menu.btnTime = global::Build.Button("btnTime", canvas);
        menu.timeImg = global::Build.Sprites("timeImg", 2);

        // Mission styles: a button a style ("mission_<style>"), each bought one with its price tag.
        menu.btnStyleMission = global::Build.Button("btnStyleMission", canvas).gameObject;
        menu.MissionBtnImg = global::Build.Sprites("MissionBtnImg", 6);
        // As the scene saved it: the free style, read before Start selects the last style.
        menu.missionStyleId = new[] { "mission", "free" };
        menu.sliderMissionStyle = global::Build.UI("sliderMissionStyle", canvas);
        menu.buyMissionsImg = new GameObject[5];
        menu.buyMissionsTxt = new Text[5];
        for (int i = 0; i < styles.Length; i++)
        {
            GameObject style = global::Build.Button("mission_" + styles[i], menu.sliderMissionStyle).gameObject;
            if (i == 0) continue;
            menu.buyMissionsImg[i - 1] = global::Build.Image("buyMissionsImg" + (i - 1), style).gameObject;
            menu.buyMissionsTxt[i - 1] = global::Build.Text("buyMissionsTxt" + (i - 1), menu.buyMissionsImg[i - 1]);
        }
        menu.imgBuyOwned = global::Build.Sprites("imgBuyOwned", 2);

        // The 20 missions of the style: toggles "mission_<n>" in one group, each with its shape, kind, state, lock and text.
        menu.sliderMission = global::Build.UI("sliderMission", canvas);
        GameObject list = global::Build.UI("scrollMissions", menu.sliderMission);
        menu.scrollMissions = (RectTransform)list.transform;
        ToggleGroup group = list.AddComponent<ToggleGroup>();
        menu.missionShapeBtns = new GameObject[20];
        menu.styleMissionsBtn = new GameObject[20];
        menu.missionsImage = new Image[20];
        menu.fadeBtns = new GameObject[20];
        menu.textMissions = new Text[20];
        for (int i = 0; i < 20; i++)
        {
            GameObject mission = global::Build.Toggle("mission_" + i, list, group).gameObject;
            menu.missionShapeBtns[i] = global::Build.Image("missionShapeBtns" + i, mission).gameObject;
            menu.styleMissionsBtn[i] = global::Build.Image("styleMissionsBtn" + i, mission).gameObject;
            menu.missionsImage[i] = global::Build.Image("missionsImage" + i, mission);
            menu.textMissions[i] = global::Build.Text("textMissions" + i, mission);
            menu.fadeBtns[i] = global::Build.Image("fadeBtns" + i, mission).gameObject;
        }
        menu.missionShapeImgs = global::Build.Sprites("missionShapeImgs", 6);
        menu.styleMissionsImg = global::Build.Sprites("styleMissionsImg", 10);
        menu.checkMissionsImg = global::Build.Sprites("checkMissionsImg", 3);
        menu.fadeBtnsImg = global::Build.Sprites("fadeBtnsImg", 2);
        menu.imgFade = global::Build.Sprite("imgFade");
        menu.imgTransparent = global::Build.Sprite("imgTransparent");

        // Panels: the offers (a button a pack, named "<product id> ..."), the fuel offer and the quit question.
        menu.offersObj = global::Build.Image("offersObj", canvas, false).gameObject;
        menu.offersBtns = new[] { "pack_civil", "pack_army", "pack_special", "pack_service", "packall" }
            .Select(p => global::Build.Button(p, menu.offersObj).gameObject).ToArray();
        menu.imgBuyOwnedPromotion = global::Build.Sprites("imgBuyOwnedPromotion", 2);
        menu.offerFuel = global::Build.Image("offerFuel", canvas, false).gameObject;
        GameObject quit = global::Build.Image("QuitGameScript", canvas, false).gameObject;
        quit.AddComponent<QuitGameScript>();
        global::Build.Button("ButtonQuitStandalone", canvas).gameObject.AddComponent<ButtonQuitStandalone>();

        // The controls choice, joystick or tilt, with a glow on the chosen one.
        ChangeControllerType controls = global::Build.Button("ChangeControllerType", canvas).gameObject.AddComponent<ChangeControllerType>();
        controls.glowjoy = global::Build.Image("glowjoy", controls.gameObject).gameObject;
        controls.glowphone = global::Build.Image("glowphone", controls.gameObject).gameObject;
        controls.headerText = global::Build.Text("headerText", controls.gameObject).gameObject;

        DeviceBackButton back = global::Build.Add<DeviceBackButton>("DeviceBackButton");
        back.OffersScreen = menu.offersObj;
        back.FuelScreen = menu.offerFuel;
        back.DescriptionMenu = missionController.MissionCanvas.gameObject;
        back.CloseGameScreen = quit;
        back.missionController = missionController;
    }
}

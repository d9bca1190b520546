using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The GameScene's mission half, as the game's scene holds it: the world (helipads, water, rescue and hard points, sky,
// light and materials), MissionController and MissionCreator, the helicopters, the HUD and camera rig prefabs, the mission
// templates (inactive scene objects that MissionController clones) and a few ambient objects. Blank placeholders for art.
public static class MissionScene
{
    // The helicopters of TrueFlyHeli, free one first; prefabs under "TrueFlyHeli/<name>".
    public static GameObject[] Helicopters;

    static MissionController mission;
    static GameObject explosion, fire, enemyMissil;

    public static void Build()
    {
        GameObject controller = global::Build.Obj("MissionController");
        controller.AddComponent<AudioSource>();
        mission = controller.AddComponent<MissionController>();

        World();
        explosion = Effect("Explosion");
        fire = Effect("undostopableFire");
        Prefabs();
        Canvases();
        Templates();
        Ambient();

        Camera mainCamera = Rig();
        mission.hudCanvas = Hud();
        Helicopters = new[] { Helicopter("belli47", AircraftCategory.Civil, "Bell 47", mainCamera), Helicopter("ah64", AircraftCategory.Army, "AH-64 Apache", mainCamera),
            Helicopter("ufo", AircraftCategory.Special, "alien ufo", mainCamera) };

        MissionCreator creator = global::Build.Add<MissionCreator>("MissionCreator");
        creator.helipoints = mission.Helipads;
        creator.hospitalHelipad = mission.Helipads[3];
        creator.StyleMissions = new[] { "free", "army", "coastguard", "transport", "tvnews", "tour" };
        mission.missionCreator = creator;

        // Editor tools, as the scene saved them: the one-shot ones with their executar box ticked.
        HelicopterMenuGenerator generator = global::Build.Add<HelicopterMenuGenerator>("HelicopterMenuGenerator");
        generator._helicopters = Helicopters;
        // Its icon camera: the main camera that the generator and the screenshot button render.
        generator.gameObject.AddComponent<Camera>();
        generator.tag = "MainCamera";
        global::Build.Add<SaveScreenShot>("SaveScreenShot");
        global::Build.Mesh("FindBoxColider-mc").gameObject.AddComponent<FindBoxColider>().executar = true;
        PathRaycast path = global::Build.Add<PathRaycast>("PathRaycast");
        path.transform.position = new Vector3(300, 50, 300);
        path.executar = true;
        RenamePoints rename = global::Build.Add<RenamePoints>("RenamePoints");
        for (int i = 0; i < 2; i++) Point("point" + i, rename.gameObject, new Vector3(100 * i, 0, 50)).AddComponent<PathPoint>();
        rename.executar = true;
        global::Build.Add<ListMaterialType>("ListMaterialType").materialList = new[] { global::Build.Material("leaves", "Nature/Tree Creator Leaves"),
            global::Build.Material("fence", "Legacy Shaders/Transparent/Cutout/Diffuse"), global::Build.Material("wall") };
        global::Build.Add<WayPointPlacer>("WayPointPlacer").gameObject.AddComponent<NPCPath>();
    }

    // ---- the world ----

    static void World()
    {
        // Helipads: the mission files name them "Helipad0<n>"; 05 and 07 are the ones at sea, 03 the hospital's.
        Vector3[] pads = { new Vector3(0, 0, 0), new Vector3(900, 0, 400), new Vector3(-800, 0, 600), new Vector3(400, 60, -500),
                           new Vector3(-1200, 0, -300), new Vector3(200, 10, -2400), new Vector3(1500, 80, 1200), new Vector3(-600, 10, -2800) };
        GameObject helipads = global::Build.Obj("Helipads");
        mission.Helipads = pads.Select((p, i) => Point("Helipad0" + i, helipads, p)).ToArray();
        foreach (GameObject pad in mission.Helipads) pad.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        mission.WaterPoints = Points("WaterPoints", "WaterPoint", 5, i => new Vector3(-1500 + 700 * i, 0, -2000 - 150 * i));
        mission.RescuePoints = Points("RescuePoints", "RescuePoint", 8, i => new Vector3(-1400 + 400 * i, 20, 300 + 250 * (i % 3)));
        mission.HardPoints = Points("HardPoints", "HardPoint", 4, i => new Vector3(-900 + 600 * i, 150, 1600));

        // The city's ground (its top at 0) and the sea south of it: box colliders that the scripts' rays find.
        GameObject city = global::Build.Obj("City");
        city.transform.position = new Vector3(0, -5, 1000);
        city.AddComponent<BoxCollider>().size = new Vector3(8000, 10, 4000);
        GameObject ocean = global::Build.Mesh("Ocean").gameObject;
        ocean.tag = "Water";
        ocean.transform.position = new Vector3(0, 0, -2500);
        BoxCollider sea = ocean.AddComponent<BoxCollider>();
        sea.isTrigger = true;
        sea.size = new Vector3(8000, 2, 3000);

        // Sky, light, ground and ocean materials that the weather and time of day swap.
        mission.directional = global::Build.Add<Light>("directional");
        mission.trees = global::Build.Mesh("trees");
        mission.skybox = Materials("skybox", 6);
        mission.city = global::Build.Material("city");
        mission.grass = global::Build.Material("grass");
        mission.park = global::Build.Material("park");
        mission.road = global::Build.Material("road");
        mission.Bridge = global::Build.Material("Bridge");
        mission.cityTex = Textures("cityTex");
        mission.grassTex = Textures("grassTex");
        mission.parkTex = Textures("parkTex");
        mission.roadTex = Textures("roadTex");
        mission.cubeMaps = new[] { new Cubemap(1, TextureFormat.RGBA32, false) { name = "cubeMaps_0" }, new Cubemap(1, TextureFormat.RGBA32, false) { name = "cubeMaps_1" } };
        mission.GlassMat = global::Build.Material("GlassMat", "Glass Reflective");
        mission.helicoptersMaterials = new[] { global::Build.Material("helicopterBody", "Reflective/Bumped Diffuse"), global::Build.Material("helicopterDoubleSided", "Double Sided Reflective"), mission.GlassMat };
        mission.oceanMateriais = new[] { ocean.GetComponent<MeshRenderer>().sharedMaterial, global::Build.Material("oceanFar") };
        mission.dayAnight = new[] { "Mobile/Diffuse", "Reflective/Diffuse", "Mobile/Night Diffuse", "Reflective/Night Diffuse",
                                    "Double Sided Simple", "Simple", "Double Sided Reflective", "Reflective/Bumped Diffuse" }.Select(Shader.Find).ToArray();
        mission.rain = new[] { global::Build.Clip("heavyRain"), global::Build.Clip("rain") };
        mission.SoundEffects = new[] { global::Build.Clip("message"), global::Build.Clip("missionComplete") };

        // The far-clip and fog setting of every camera.
        global::Build.Add<CameraFarController>("CameraFarController");
        // Filters the device's tilt for the tilt steering (JoystickManche).
        global::Build.Add<CalibrationManager>("CalibrationManager");
    }

    static GameObject Point(string name, GameObject parent, Vector3 position)
    {
        GameObject point = global::Build.Obj(name, parent);
        point.transform.position = position;
        return point;
    }

    static GameObject[] Points(string group, string name, int count, System.Func<int, Vector3> position)
    {
        GameObject parent = global::Build.Obj(group);
        return Enumerable.Range(0, count).Select(i => Point(name + i, parent, position(i))).ToArray();
    }

    static Material[] Materials(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => global::Build.Material(name + "_" + i)).ToArray();
    }

    static Texture[] Textures(string name)
    {
        return new Texture[] { new Texture2D(1, 1) { name = name + "_0" }, new Texture2D(1, 1) { name = name + "_1" } };
    }

    // ---- prefabs that the scripts Instantiate without activating ----

    // An explosion or fire particle effect.
    static GameObject Effect(string name)
    {
        GameObject effect = global::Build.Obj(name);
        effect.AddComponent<ParticleSystem>();
        return global::Build.Prefab(effect, name);
    }

    static void Prefabs()
    {
        // The weather (the fourth prefab at most; a name with "heavy" takes the heavy rain's sky and sound).
        mission.WeatherPrefab = new[] { Weather<snowFollow>("Rain", true), Weather<heavyrainfollow>("HeavyRain", true), Weather<snowFollow>("Snow", false), Weather<heavyrainfollow>("HeavySnow", false) };

        GameObject parachute = global::Build.Mesh("parachute").gameObject;
        mission.parachute = global::Build.Prefab(parachute, "parachute");
    }

    static GameObject Weather<T>(string name, bool rain) where T : snowFollow
    {
        GameObject weather = global::Build.Obj(name);
        weather.tag = "Weather";
        weather.AddComponent<T>();
        if (rain) global::Build.Mesh("RotateRain", weather).gameObject.AddComponent<RotateRain>().y = true;
        return global::Build.Prefab(weather, name);
    }

    // ---- canvases that MissionController shows ----

    static void Canvases()
    {
        // The mission text (its first text is the message) with its OK button.
        GameObject text = global::Build.UI("MissionCanvas", null, false);
        mission.MissionCanvas = text.AddComponent<Canvas>();
        global::Build.Text("Text", text);
        GameObject ok = global::Build.Button("BtnOk", text).gameObject;
        mission.MisisonCanvasButtonOkText = global::Build.Text("MisisonCanvasButtonOkText", ok, "OK");

        // The pack offer shown in flight.
        GameObject promotion = global::Build.UI("PromotionCanvas", null, false);
        mission.PromotionCanvas = promotion.AddComponent<Canvas>();
        mission.buyMissionsBtn = global::Build.Button("buyMissionsBtn", promotion).gameObject;
        mission.txtPriceMission = global::Build.Text("txtPriceMission", promotion);
        mission.buyMissionsImg = global::Build.Sprites("buyMissionsImg", 4);

        // The revive offer after a crash, on its own canvas (the HUD and the mission text are hidden then).
        GameObject revive = global::Build.UI("ReviveCanvas");
        revive.AddComponent<Canvas>();
        mission.revivePanel = global::Build.Image("revivePanel", revive, false).gameObject;
        global::Build.Button("BtnWatchVideo", mission.revivePanel);
        global::Build.Button("BtnGameOver", mission.revivePanel);

        // The arrow that points at the goal in flight.
        mission.setaFather = global::Build.Obj("setaFather", null, false);
        mission.setaPointToMission = global::Build.Add<SetaPointToMission>("SetaPointToMission", mission.setaFather);
        mission.arrowInGameImg = global::Build.Mesh("arrowInGameImg", mission.setaPointToMission.gameObject).gameObject;
        mission.arrowInGameMat = Materials("arrowInGameMat", 2);
    }

    // ---- mission templates: inactive scene objects, cloned and activated by MissionController ----

    static void Templates()
    {
        GameObject templates = global::Build.Obj("MissionTemplates");

        // Markers and the bare goal.
        mission.empty = global::Build.Obj("empty", templates, false);
        mission.GeoSign = Template("GeoSign", templates);
        mission.signobject = Template("Sign", templates);
        mission.LargeCubeSign = Template("LargeCubeSign", templates);
        mission.helipadSign = Template("helipadSign", templates);
        mission.SignComum = Hover(Template("SignComum", templates));

        // Rings to fly through.
        mission.parachuteRing = Trigger(Template("parachuteRing", templates));
        mission.parachuteRing.AddComponent<ringParachuteCheck>();
        mission.hardcoreRing = Trigger(Template("hardcoreRing", templates));
        mission.hardcoreRing.AddComponent<HardcoreRingCheck>().missionController = mission;

        // Things to find at sea (the boat to inspect last), the victim, the cargo for the rope and the bomb.
        mission.RescueWaterThings = new[] { "SuspiciousBox", "SuspiciousBarrel", "Barco" }.Select(n => Trigger(Template(n, templates))).ToArray();
        foreach (GameObject thing in mission.RescueWaterThings) thing.AddComponent<BarcoCheck>();
        mission.RescueThings = new[] { Hover(Template("Victim", templates)) };
        mission.containerThings = new[] { Cargo("Container", "ContainerObject", templates), Cargo("Car", "CarObject", templates) };
        mission.armyPackMission = Cargo("armyPackMission", "ContainerObject", templates);

        // TV news: the tornado to film, and two chases of a car along its way.
        GameObject tornado = Hover(Template("Tornado", templates));
        tornado.AddComponent<Hurricane>();
        mission.tvnewsprefab = new[] { tornado, Chase(templates), Chase(templates) };

        // The fire (its zone tagged FireArea), the water pipe, the balloon and the base to destroy, the blimp.
        mission.Fire = Trigger(Template("Fire", templates));
        Trigger(global::Build.Obj("FireArea", mission.Fire)).tag = "FireArea";
        mission.Fire.AddComponent<FireCheck>();
        mission.FirePipe = Pipe(templates);
        mission.Baloon = Target("Baloon", templates);
        BalaoCheck balloon = mission.Baloon.AddComponent<BalaoCheck>();
        balloon.missionController = mission;
        balloon.Explosion = explosion;
        balloon.undostopableFire = fire;
        mission.Build = Target("Build", templates);
        BuildCheck building = mission.Build.AddComponent<BuildCheck>();
        building.Explosion = explosion;
        building.undostopableFire = fire;
        // The base fires back once a second at where the helicopter is (the missiles follow a tween, no thrust).
        enemyMissil = Missile("MissilEnemy", shot => shot.AddComponent<MissilEnemyScrip>().explosion = explosion);
        Launcher<EnemyShoot>(mission.Build).missilObject = enemyMissil;
        mission.dirigivel = Blimp(templates);
    }

    // A missile launcher with its exit, up in front.
    static T Launcher<T>(GameObject parent) where T : Component
    {
        T launcher = global::Build.Add<T>(typeof(T).Name, parent);
        global::Build.Obj("missileexit", launcher.gameObject).transform.localPosition = new Vector3(0, 10, 5);
        return launcher;
    }

    static GameObject Template(string name, GameObject parent)
    {
        return global::Build.Mesh(name, parent, false).gameObject;
    }

    static GameObject Trigger(GameObject go)
    {
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    // A spot to hover over for a while: CarCheck fills its bar, then sends the helicopter to the helipad.
    static GameObject Hover(GameObject go)
    {
        Trigger(go);
        CarCheck check = go.AddComponent<CarCheck>();
        check.missionController = mission;
        check.barMission = global::Build.Slider("barMission", go, 6f, false).gameObject;
        return go;
    }

    // Cargo that the rope's hook picks up, tagged for ContainerCheck.
    static GameObject Cargo(string name, string tag, GameObject parent)
    {
        GameObject cargo = Template(name, parent);
        cargo.tag = tag;
        cargo.AddComponent<BoxCollider>();
        return cargo;
    }

    // A chase: the car follows its ways (950 units above the road, as CarMoviment runs it below them).
    static GameObject Chase(GameObject parent)
    {
        CarMoviment chase = global::Build.Obj("CarMoviment", parent, false).AddComponent<CarMoviment>();
        chase.ways = Enumerable.Range(0, 20).Select(i => Point("way" + i, chase.gameObject,
            new Vector3(600f * (float)System.Math.Cos(i * 0.3), 950, 600f * (float)System.Math.Sin(i * 0.3)))).ToArray();
        chase.car = Hover(Template("car", chase.gameObject));
        return chase.gameObject;
    }

    // The pipe that hangs from the helicopter and takes water in at its tip.
    static GameObject Pipe(GameObject parent)
    {
        GameObject pipe = Template("WaterPipe", parent);
        GameObject bone = global::Build.Obj("Bone001", pipe);
        bone.AddComponent<Rigidbody>();
        bone.AddComponent<CharacterJoint>();
        GameObject tip = global::Build.Obj("pipeCheckGetWater", pipe);
        tip.transform.localPosition = new Vector3(0, -20, 0);
        tip.AddComponent<SphereCollider>().isTrigger = true;
        tip.AddComponent<pipeCheckGetWater>();
        return pipe;
    }

    // Something that blows up, then falls burning (its script explodes it, then lets its body fall).
    static GameObject Target(string name, GameObject parent)
    {
        GameObject target = Trigger(Template(name, parent));
        Rigidbody body = target.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        return target;
    }

    // The blimp that explodes when touched; its burning part, dirigivel2, takes contacts once the fire starts.
    static GameObject Blimp(GameObject parent)
    {
        GameObject blimp = Target("dirigivel", parent);
        blimp.AddComponent<AudioSource>();
        blimp.AddComponent<DirigivelMove>();
        BlimpTourExplode explode = blimp.AddComponent<BlimpTourExplode>();
        explode.Explosion = explosion;
        explode.undostopableFire = fire;
        explode.explosionaudio = new[] { global::Build.Clip("explosion_0"), global::Build.Clip("explosion_1") };
        explode.fireaudio = global::Build.Clip("fire");
        explode.dirigivel2 = global::Build.Mesh("dirigivel2", blimp).gameObject;
        explode.dirigivel2.AddComponent<BoxCollider>().enabled = false;
        explode.dirigivel2.AddComponent<FireCheck>();
        return blimp;
    }

    // ---- ambient world objects ----

    static void Ambient()
    {
        // Traffic along a closed path.
        PathMoveController path = global::Build.Add<PathMoveController>("PathMoveController");
        for (int i = 0; i < 4; i++) Point("PathPoint" + i, path.gameObject, new Vector3(300 * (i % 2), 0, 300 * (i / 2))).AddComponent<PathPoint>();
        GameObject mover = global::Build.Obj("PathToMove");
        mover.AddComponent<PathToMove>();
        global::Build.Mesh("Body", mover);
        path.objsToMove = new[] { global::Build.Prefab(mover, "PathToMove") };

        Boat boat = global::Build.Mesh("Boat").gameObject.AddComponent<Boat>();

        CloudCreating clouds = global::Build.Add<CloudCreating>("CloudCreating");
        clouds.CloudMat = global::Build.Material("CloudMat");
        clouds.clouds = new[] { global::Build.Prefab(global::Build.Mesh("Cloud").gameObject, "Cloud") };
        mission.cloudCreating = clouds;

        LightManager beacon = global::Build.Add<LightManager>("LightManager");
        beacon.blinkTime = 1f;
        global::Build.Mesh("Quad", beacon.gameObject);

        Trigger(global::Build.Mesh("ObjectHideWhenFar").gameObject).AddComponent<ObjectHideWhenFar>();

        whale whale = global::Build.Mesh("whale").gameObject.AddComponent<whale>();
        whale.transform.position = new Vector3(0, 0, -3000);
        whale.path = global::Build.Obj("path", whale.gameObject, false);

        // The storm that offers the TV news pack: its Start reads the flying helicopter, so it waits inactive until GameStart.
        GameObject storm = Trigger(global::Build.Obj("CheckBuyTvNewsPack", null, false));
        storm.transform.position = new Vector3(-800, 100, 600);
        GameObject cow = global::Build.Mesh("vaca").gameObject;
        cow.AddComponent<Vacarotatearound>();
        storm.AddComponent<CheckBuyTvNewsPack>().vacaPrefab = global::Build.Prefab(cow, "vaca");
        mission.BuysInGame = new[] { storm };
        // The zones that offer the other packs in flight (their Start only looks up MissionController).
        Zone<CheckBuyPack>(new Vector3(-1500, 100, -1800));
        Zone<BuyPackRescue>(new Vector3(900, 100, -2000));
        Zone<CheckBuyArmyPack>(new Vector3(600, 200, 1600));
        Zone<CheckBuyTransportPack>(new Vector3(-1200, 100, -600));

        // A ship on its own route (it holds still while the helicopter is landed).
        PathMoveController route = global::Build.Add<PathMoveController>("ShipPath");
        route.speed = 10f;
        for (int i = 0; i < 3; i++) Point("ShipPoint" + i, route.gameObject, new Vector3(-2000 + 500 * i, 0, -1500 - 400 * (i % 2))).AddComponent<PathPoint>();
        route.onlyThisToMove = Point("Ship", null, new Vector3(-2000, 0, -1500));
        route.onlyThisToMove.AddComponent<PathToMove>();
        global::Build.Mesh("Hull", route.onlyThisToMove);

        // The sinking ship: a touch shows its boats, then its missiles (a launcher firing once a second), then it sinks.
        BuyRescuePack wreck = Trigger(global::Build.Mesh("BuyRescuePack").gameObject).AddComponent<BuyRescuePack>();
        wreck.transform.position = new Vector3(1200, 0, -2200);
        wreck.boats = global::Build.Mesh("boats", wreck.gameObject, false).gameObject;
        wreck.missiles = global::Build.Obj("missiles", wreck.gameObject, false);
        Launcher<ModelMissile>(wreck.missiles).missilObject = enemyMissil;

        LightTimer timer = global::Build.Add<LightTimer>("LightTimer");
        timer.light = timer.gameObject.AddComponent<Light>();
        // The sphere whose contacts show the far objects (it hides them all at the start).
        global::Build.Add<ColisorTrigger>("ColisorTrigger").gameObject.AddComponent<SphereCollider>().isTrigger = true;

        // One that aims at the whale, two that circle the boat, a car that picks its paint, a pulsing point.
        Point("SmoothLookAt", null, new Vector3(0, 40, 200)).AddComponent<SmoothLookAt>().target = whale.transform;
        SimpleRotateAround gull = Point("SimpleRotateAround", null, new Vector3(60, 30, 0)).AddComponent<SimpleRotateAround>();
        gull.lookObject = boat.gameObject;
        gull.speed = 30f;
        RotateCamAround orbit = Point("RotateCamAround", null, new Vector3(0, 20, -80)).AddComponent<RotateCamAround>();
        orbit.lookObject = boat.gameObject;
        orbit.speed = 10f;
        RandomCarMaterial paint = global::Build.Add<RandomCarMaterial>("RandomCarMaterial");
        paint.mainCar = global::Build.Mesh("car", paint.gameObject).gameObject;
        paint.materials = Materials("carPaint", 3);
        global::Build.Mesh("PointPulse").gameObject.AddComponent<PointPulse>();
    }

    // A pack offer zone: a trigger box named after its script.
    static void Zone<T>(Vector3 position) where T : Component
    {
        Trigger(Point(typeof(T).Name, null, position)).AddComponent<T>();
    }

    // ---- the camera rig prefab: MissionController parents a copy to the helicopter at GameStart ----

    static Camera Rig()
    {
        GameObject rig = global::Build.Obj("Cameras");
        CameraManager manager = rig.AddComponent<CameraManager>();
        // Index 1 is the cockpit (CameraManager darkens the glass there); the first one is the view at the start.
        manager.order = new[] { View<CameraOrbit>(rig), View<CameraCockpit>(rig), View<CameraClear>(rig), View<CameraFlyBy>(rig),
                                View<CameraGear>(rig), View<CameraRudder>(rig), View<CameraTower>(rig), View<CameraTurbine>(rig), View<CameraWing>(rig) };
        manager.order[0].AddComponent<TGMouseOrbit>();
        manager.order[1].AddComponent<MouseLook>();
        manager.order[2].AddComponent<MouseLook>();

        GameObject main = global::Build.Obj("MainCamera", rig);
        main.tag = "MainCamera";
        manager.mainCamera = main.AddComponent<Camera>();
        main.AddComponent<AudioListener>();
        main.AddComponent<GameCamera>();
        main.AddComponent<CameraFly>();
        main.AddComponent<PinchZoom>().cam = manager.mainCamera;
        // The camera that the flares measure their distance to, and a view that keeps aiming at the main rotor.
        main.AddComponent<CameraForLens>();
        global::Build.Add<TGSmoothLookAt>("TGSmoothLookAt", rig).transform.localPosition = new Vector3(0, 10, -30);

        mission.camerasPrefab = global::Build.Prefab(rig, "Cameras");
        return manager.mainCamera;
    }

    static GameObject View<T>(GameObject rig) where T : AircraftCamera
    {
        return global::Build.Add<T>(typeof(T).Name, rig).gameObject;
    }

    // ---- the helicopters ----

    static GameObject Helicopter(string name, AircraftCategory category, string title, Camera mainCamera)
    {
        GameObject heli = global::Build.Obj(name);
        heli.tag = "Helicopter";
        heli.AddComponent<Rigidbody>().mass = 1500f;
        heli.AddComponent<BoxCollider>().size = new Vector3(4, 3, 10);
        heli.AddComponent<AudioSource>();
        heli.AddComponent<Aircraft>();
        AircraftInfo info = heli.AddComponent<AircraftInfo>();
        info.aircraftCategory = category;
        info.aircraftName = title;
        heli.AddComponent<ChopperController>();

        GameObject model = global::Build.Mesh("Model", heli).gameObject;
        model.GetComponent<MeshRenderer>().sharedMaterial = Scenes.Liveries.First(m => m.name == name);
        global::Build.Mesh("piloto_0", model);
        global::Build.Mesh("piloto_1", model);
        heli.AddComponent<ChopperHealth>().model = model;

        // The points that the cameras look for.
        global::Build.Obj("PivotHead", heli).transform.localPosition = new Vector3(0, 1.5f, 1.5f);
        global::Build.Obj("CG", heli);
        // The collision boxes that the menu icon generator frames.
        global::Build.Obj("Colisor", heli).AddComponent<BoxCollider>().size = new Vector3(4, 3, 12);
        global::Build.Obj("Exhausts", heli).transform.localPosition = new Vector3(0.8f, 1f, -2f);

        // Rotors: the main one spins with RotorManager, each blade set fades between its slow and fast meshes.
        GameObject mainRotor = global::Build.Obj("MainRotor", heli);
        mainRotor.transform.localPosition = new Vector3(0, 3, 0);
        RotorManager rotors = mainRotor.AddComponent<RotorManager>();
        rotors.mainRotorCenter = global::Build.Obj("mainRotorCenter", mainRotor);
        Blades(mainRotor);
        GameObject tailRotor = global::Build.Obj("TailRotor", heli);
        tailRotor.transform.localPosition = new Vector3(0.5f, 2, -7);
        Blades(tailRotor);
        RotorScript2 blur = global::Build.Add<RotorScript2>("RotorScript2", tailRotor);
        blur.fast = global::Build.Mesh("fast", blur.gameObject, true, 2);
        // The army helicopter's second tail rotor (the menu copy spins both with RotateGameObject).
        if (category == AircraftCategory.Army) global::Build.Mesh("BackRotor", tailRotor);

        // Engine sound: TGEnginesManager plays the idle/stage1/stage2/far sources of its engine. It starts disabled
        // (ChopperController.SoundsInit switches it on): the menu copy loses its ChopperController, which its FixedUpdate reads.
        global::Build.Obj("pointer", heli);
        GameObject engine = global::Build.Obj("TGEngine", heli);
        foreach (string stage in new[] { "idle", "stage1", "stage2", "far" }) global::Build.Obj(stage, engine).AddComponent<AudioSource>().loop = true;
        TGEnginesManager sounds = heli.AddComponent<TGEnginesManager>();
        TGEngine sample = engine.AddComponent<TGEngine>();
        sample.power = sample.inertia = sample.IdleMax = sample.S1Max = sample.S2Max = 1f;
        sample.IdleRpmSample = sample.S1RpmSample = sample.S2RpmSample = 100;
        sample.PitchFactor = 0.5f;
        sample.IdleOut = sample.S1In = 20f; sample.IdleOutEnd = sample.S1InEnd = 50f;
        sample.S1Out = sample.S2In = 60f; sample.S1OutEnd = sample.S2InEnd = 90f; sample.S2Out = 100f; sample.S2OutEnd = 120f;
        sounds.engines = new[] { sample };
        sounds.mainCamera = mainCamera;
        sounds.enabled = false;

        // Lights: HUDLights switches them; the cameras sit by the bottom and rudder beacons.
        GameObject lights = global::Build.Obj("HELICOPTER_LIGHTS", heli);
        foreach (string light in new[] { "LIGHT_LANDING_LEFT", "LIGHT_LANDING_RIGHT", "RED_POSITION", "GREEN_POSITION", "WHITE_STROBE", "BEACON_BOTTOM", "BEACON_RUDDER" })
        {
            GameObject l = global::Build.Obj(light, lights);
            l.AddComponent<Light>();
            l.AddComponent<LightBlinking>().blinkingType = light.Contains("_LANDING_") ? LightBlinking.LightBlinkingType.AlwaysOff : LightBlinking.LightBlinkingType.Blinking;
        }
        lights.transform.Find("BEACON_BOTTOM").localPosition = new Vector3(0, -0.5f, 0);
        lights.transform.Find("BEACON_RUDDER").localPosition = new Vector3(0, 2.5f, -7.5f);
        // The strobe's flare takes its brightness from the lights' distance to the camera.
        lights.AddComponent<CorrectLens>();
        lights.transform.Find("WHITE_STROBE").gameObject.AddComponent<LensFlare>().gameObject.AddComponent<CorrectLensOnAircraft>();

        // The cockpit stick, moved by the player's roll, pitch and yaw.
        global::Build.Add<JoystickManche>("JoystickManche", heli);

        // The rope (ejectRope shows it) with its hook, which takes up the cargo and shows it hanging.
        GameObject rope = global::Build.Mesh("RopeHelicopterDone", heli, false).gameObject;
        GameObject hook = Trigger(global::Build.Obj("ContainerCheck", rope));
        hook.transform.localPosition = new Vector3(0, -15, 0);
        ContainerCheck check = hook.AddComponent<ContainerCheck>();
        check.car = global::Build.Mesh("car", hook, false).gameObject;
        check.container = global::Build.Mesh("container", hook, false).gameObject;

        // The army helicopter fires its missiles from two pivots, the alien ufo its laser.
        if (category == AircraftCategory.Army || title == "alien ufo")
            for (int i = 1; i <= 2; i++)
            {
                GameObject pivot = global::Build.Obj("MisselPivot0" + i, heli);
                pivot.transform.localPosition = new Vector3(i == 1 ? -1.5f : 1.5f, 0, 1);
                if (category == AircraftCategory.Army) pivot.AddComponent<MisselFiring>();
            }

        return global::Build.Prefab(heli, "TrueFlyHeli/" + name);
    }

    static void Blades(GameObject rotor)
    {
        RotorScript blades = global::Build.Add<RotorScript>("RotorScript", rotor);
        blades.slow = global::Build.Mesh("slow", blades.gameObject, true, 2);
        blades.fast = global::Build.Mesh("fast", blades.gameObject, true, 2);
    }

    // ---- the HUD prefab: MissionController makes a copy at GameStart ----

    static GameObject Hud()
    {
        GameObject hud = global::Build.UI("HudCanvas");
        hud.AddComponent<Canvas>();
        CanvasScaler scaler = hud.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(1280f, 720f);
        HudCanvasScript script = hud.AddComponent<HudCanvasScript>();
        script.missionController = mission;

        // What the buttons launch.
        script.particleWater = global::Build.Obj("particleWater");
        script.particleWater.AddComponent<Rigidbody>();
        script.particleWater.AddComponent<SphereCollider>();
        global::Build.Prefab(script.particleWater, "particleWater");
        script.missilObject = Missile("Missil", shot => shot.AddComponent<MissilScript>().explosion = explosion);
        script.laserObject = Missile("Laser", shot => shot.AddComponent<LaserScript>().explosion = explosion);

        // Water, fire and objective bars and buttons (the first ones found by name by FireMissionComplete).
        script.btnEject = script.btnEjectWater = global::Build.Button("BtnEject", hud, false).gameObject;
        script.sliderFireToComplete = global::Build.Slider("SliderFireToComplete", hud, 10f, false).gameObject;
        script.waterCharge = global::Build.Slider("sliderWaterCharge", hud, 5f, false);
        script.sliderWaterCharge = script.waterCharge.gameObject;
        script.btnEnableWaterPipe = script.btnWaterpipe = global::Build.Button("btnEnableWaterPipe", hud).gameObject;
        script.sliderFollow = global::Build.Slider("sliderFollow", hud, 6f, false).gameObject;
        script.sliderParachute = global::Build.Slider("sliderParachute", hud, 6f, false).gameObject;
        script.sliderBoatsSaved = global::Build.Slider("sliderBoatsSaved", hud, 6f, false).gameObject;
        script.sliderTimeToComplete = global::Build.Slider("sliderTimeToComplete", hud, 6f, false).gameObject;
        script.distanceSlider = global::Build.Slider("distanceSlider", hud, 1f, false);
        script.objetivoSlider = global::Build.Image("objetivoSlider", script.distanceSlider.gameObject).gameObject;
        script.btnMissil = global::Build.Button("btnMissil", hud, false).gameObject;
        script.btnMissil.AddComponent<FireButton>();
        script.btnLaser = global::Build.Button("btnLaser", hud, false).gameObject;
        script.btnShowRope = global::Build.Button("btnShowRope", hud).gameObject;
        script.autoLandingBtn = global::Build.Button("autoLandingBtn", hud).gameObject;
        script.textVip = global::Build.Text("textVip", hud).gameObject;
        script.textVip.SetActive(false);
        script.recScreen = global::Build.Image("recScreen", hud, false).gameObject;
        // Shows the eject button while the helicopter is over the fire (its trigger meets the fire's zone).
        hud.AddComponent<FireSystem>().btnEject = script.btnEject;
        hud.AddComponent<SphereCollider>().isTrigger = true;

        // Instruments.
        script.instruments = global::Build.UI("instruments", hud, false);
        script.altitudeText = global::Build.Text("altitudeText", script.instruments);
        script.heliVelocityTextKMH = global::Build.Text("heliVelocityTextKMH", script.instruments);
        script.heliVelocityTextMPH = global::Build.Text("heliVelocityTextMPH", script.instruments);
        script.verticalSpeedArrow = global::Build.Image("verticalSpeedArrow", script.instruments).gameObject;
        script.altitudeSpeedArrow = global::Build.Image("altitudeSpeedArrow", script.instruments).gameObject;
        script.altsmallArrow = global::Build.Image("altsmallArrow", script.instruments).gameObject;
        script.speedArrownew = global::Build.Image("speedArrownew", script.instruments).gameObject;
        script.AngularInst = global::Build.Image("AngularInst", script.instruments).gameObject;

        // The minimap.
        script.map = global::Build.UI("map", hud, false);
        CameraMiniMap miniMap = global::Build.UI("CameraMiniMap", script.map).AddComponent<CameraMiniMap>();
        miniMap.gameObject.AddComponent<RawImage>();
        miniMap.miniMap = global::Build.Image("miniMap", miniMap.gameObject).gameObject;
        miniMap.point = global::Build.Image("point", miniMap.gameObject).gameObject;
        miniMap.compass = global::Build.Image("compass", miniMap.gameObject).gameObject;
        script.mapPoint = global::Build.Image("mapPoint", hud, false).gameObject;

        // The on-screen stick.
        script.Manche = global::Build.Image("Manche", hud, false).gameObject;
        script.Manche.AddComponent<Joystick>();
        global::Build.UI("HUDClickManager", hud).AddComponent<HUDClickManager>();

        Throttle(hud);
        Engine(hud);
        Panels(hud, scaler, script.instruments);
        Pause(hud, script);

        return global::Build.Prefab(hud, "HudCanvas");
    }

    // A missile or laser shot: the collider comes on after a moment, an explosion on a hit.
    static GameObject Missile(string name, System.Action<GameObject> script)
    {
        GameObject shot = global::Build.Mesh(name).gameObject;
        shot.tag = "Missil";
        shot.AddComponent<Rigidbody>().useGravity = false;
        shot.AddComponent<BoxCollider>().enabled = false;
        shot.AddComponent<AudioSource>();
        script(shot);
        return global::Build.Prefab(shot, name);
    }

    static void Throttle(GameObject hud)
    {
        HUDThrottle throttle = global::Build.UI("HUDThrottle", hud).AddComponent<HUDThrottle>();
        GameObject t = throttle.gameObject;
        throttle.slider = global::Build.Slider("Slider", t, 1f);
        throttle.throttleBkg = global::Build.Image("throttleBkg", t);
        throttle.barLever1 = global::Build.Image("barLever1", t);
        throttle.lever = global::Build.Image("lever", t);
        throttle.throttle1 = global::Build.Sprite("throttle1");
        throttle.lever1 = global::Build.Sprite("lever1");
        throttle.PhantonTutorial = global::Build.Image("PhantonTutorial", t).gameObject;
        throttle.GyroTuto = global::Build.Image("GyroTuto", t, false).gameObject;
        throttle.gyroImage = global::Build.Sprite("gyroImage");
    }

    static void Engine(GameObject hud)
    {
        HUDEngine engine = global::Build.UI("HUDEngine", hud).AddComponent<HUDEngine>();
        GameObject e = engine.gameObject;
        engine.barLeft = (RectTransform)global::Build.Image("barLeft", e).transform;
        engine.barRight = (RectTransform)global::Build.Image("barRight", e).transform;
        engine.switchButton = (RectTransform)global::Build.Button("switchButton", e).transform;
        engine.horizontalGroupRPM = global::Build.UI("horizontalGroupRPM", e).AddComponent<HorizontalLayoutGroup>();
        engine.horizontalGroupSwitch = global::Build.UI("horizontalGroupSwitch", e).AddComponent<HorizontalLayoutGroup>();
        GameObject rpm = global::Build.UI("engineRPMComponent", engine.horizontalGroupRPM.gameObject);
        GameObject starter = global::Build.UI("switchComponent", engine.horizontalGroupSwitch.gameObject);
        engine.engineRPMComponent = new[] { (RectTransform)rpm.transform };
        engine.switchComponent = new[] { (RectTransform)starter.transform };
        engine.imgRPM = new[] { global::Build.Image("imgRPM", rpm).rectTransform };
        engine.rpmVelocimetro = new[] { global::Build.Image("rpmVelocimetro", rpm) };
        engine.labelPower = new[] { global::Build.Text("labelPower", rpm) };
        engine.imgSwitchOn = new[] { global::Build.Image("imgSwitchOn", starter) };
        engine.imgSwitchOff = new[] { global::Build.Image("imgSwitchOff", starter) };
        engine.engineOffSound = global::Build.Clip("engineOff");
    }

    // The camera and options panels that HUDBotoes slides in and out, and its two toggles.
    static void Panels(GameObject hud, CanvasScaler scaler, GameObject instruments)
    {
        GameObject cameras = global::Build.UI("PanelCameras", hud);
        cameras.AddComponent<HUDPainel>();
        HUDCamera hudCamera = cameras.AddComponent<HUDCamera>();
        ToggleGroup views = cameras.AddComponent<ToggleGroup>();
        hudCamera.lstCameras = new RectTransform[9];
        for (int i = 0; i < 9; i++)
        {
            Toggle view = global::Build.Toggle("camera" + i, cameras, views);
            foreach (string label in new[] { "Text", "Number", "Label" }) global::Build.Text(label, view.gameObject);
            hudCamera.lstCameras[i] = (RectTransform)view.transform;
        }
        hudCamera.lstCameras[0].GetComponent<Toggle>().isOn = true;

        // Options: lights (the panel's own script), rudder and the autopilot readouts (digits set up before the autopilot).
        GameObject options = global::Build.UI("PanelOptions", hud);
        options.AddComponent<HUDPainel>();
        options.AddComponent<HUDLights>();
        HUDControl control = global::Build.UI("HUDControl", options).AddComponent<HUDControl>();
        control.rudderSlider = global::Build.Slider("rudderSlider", control.gameObject, 1f);
        control.rudderSlider.minValue = -1f;
        HUDDigital[] digits = new[] { "IAS", "heading", "verticalSpeed", "altitude" }.Select(n => Digital(n, options)).ToArray();
        HUDAutoPilot autopilot = global::Build.UI("HUDAutoPilot", options).AddComponent<HUDAutoPilot>();
        autopilot.IAS = digits[0];
        autopilot.heading = digits[1];
        autopilot.verticalSpeed = digits[2];
        autopilot.altitude = digits[3];

        GameObject botoes = global::Build.UI("HUDBotoes", hud);
        ToggleGroup group = botoes.AddComponent<ToggleGroup>();
        group.allowSwitchOff = true;
        HUDBotoes buttons = botoes.AddComponent<HUDBotoes>();
        global::Build.Toggle("camera", botoes, group);
        global::Build.Toggle("options", botoes, group);
        buttons.painelCameras = cameras.GetComponent<HUDPainel>();
        buttons.painelOptions = options.GetComponent<HUDPainel>();
        buttons.instruments = instruments;
        buttons.scaler = scaler;
    }

    static HUDDigital Digital(string name, GameObject parent)
    {
        HUDDigital digital = global::Build.UI(name, parent).AddComponent<HUDDigital>();
        GameObject d = digital.gameObject;
        digital.imgNumero = global::Build.Image("imgNumero", d);
        digital.imgDezena = global::Build.Image("imgDezena", d);
        digital.imgCentena = global::Build.Image("imgCentena", d);
        digital.imgMilhar = global::Build.Image("imgMilhar", d);
        digital.imgDezenaMilhar = global::Build.Image("imgDezenaMilhar", d);
        digital.imgNegativo = global::Build.Image("imgNegativo", d);
        digital.numbers = global::Build.Sprites("numbers", 10);
        digital.negative = global::Build.Sprite("negative");
        return digital;
    }

    // The pause menu: controls choice, the way back to the menu and the big map with the route to the goal.
    static void Pause(GameObject hud, HudCanvasScript script)
    {
        pausescript pause = global::Build.UI("PauseMenu", hud, false).AddComponent<pausescript>();
        GameObject p = pause.gameObject;
        script.PauseMenu = p;
        pause.joysticktext = global::Build.Image("joysticktext", p);
        pause.joysticktext.gameObject.AddComponent<Outline>();
        pause.accelerometertext = global::Build.Image("accelerometertext", p);
        pause.accelerometertext.gameObject.AddComponent<Outline>();
        pause.glowjoy = global::Build.Image("glowjoy", p).gameObject;
        pause.glowphone = global::Build.Image("glowphone", p).gameObject;
        pause.manche = script.Manche;
        pause.leavepanel = global::Build.Image("leavepanel", p, false).gameObject;
        pause.controlChangePanel = global::Build.Image("controlChangePanel", p, false).gameObject;
        pause.minusbtn = global::Build.Button("minusbtn", p).GetComponent<Image>();
        pause.plusbtn = global::Build.Button("plusbtn", p).GetComponent<Image>();
        pause.controlButton = global::Build.Button("controlButton", p).gameObject;
        pause.btnSpritePC = global::Build.Sprite("btnSpritePC");

        GameObject map = global::Build.Image("map", p).gameObject;
        pause.map = (RectTransform)map.transform;
        script.mapwaypoint = global::Build.Image("mapwaypoint", map).gameObject;
        script.maphelicopter = global::Build.Image("maphelicopter", map).gameObject;
        script.lineAtoB = global::Build.Image("lineAtoB", map).rectTransform;
    }
}

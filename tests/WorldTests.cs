/*
 * Drives whole scenes through the test host. Each test sends text commands with Host.Run, then
 * asserts on what they print and on objects found by name in EngineHost.Objects. The helpers look
 * objects up by exact name, compare positions by distance, and measure on the ground plane.
 * PlayerPrefs, purchases, the current directory and the quality level are process-wide, so each
 * test begins with Host.Menu, Host.Start or Game.Fresh before setting the prefs and purchases it
 * needs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Weapons, world scripts, editor tools and liveries, driven through the host's scenes and commands.
public class WorldTests
{
    /// <summary>
    /// Uses First, so a missing name throws InvalidOperationException instead of returning null;
    /// with duplicates the first one enumerated wins.
    /// </summary>
    static GameObject One(string name) { return EngineHost.Objects.First(g => g.name == name); }
    /// <summary>
    /// Every object with that exact name, or an empty array when none; the tests count spawned
    /// clones by its length.
    /// </summary>
    static GameObject[] All(string name) { return EngineHost.Objects.Where(g => g.name == name).ToArray(); }
    static Vector3 At(string name) { return One(name).transform.position; }
    /// <summary>
    /// Compares by distance, not per axis: passes when the points are less than tolerance apart,
    /// and on failure the message prints both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) { Assert.True((expected - actual).magnitude < tolerance, expected + " vs " + actual); }
    /// <summary>
    /// Drops the height so that angles and lengths are taken on the horizontal plane, e.g. (3,7,4)
    /// becomes (3,0,4), of length 5.
    /// </summary>
    static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

    // Chooses the helicopter, style and mission in the menu and presses Play, its message closed.
    static string Play(string helicopter, string style, int mission)
    {
        // Waits half a second after choosing the helicopter before choosing the style and mission,
        // and one second after Gamestart before the message canvas is closed; returns everything
        // the commands printed.
        return Host.Run("call MenuController SelectHelicopter " + helicopter, "wait 0.5", "call MenuController SelectMissionStyleMenu mission_" + style,
            "call MenuController SelectMissionsMenu mission_" + mission, "call MenuController Gamestart", "wait 1", "call MissionController OnlyDisableMisionCanvas");
    }

    [Fact]
    public void TheArmyHelicopterFiresFromItsPivotsInTurnAndTheBaseFiresBackOnceASecond()
    {
        // The army style's first base to destroy is its mission 1.
        Host.Menu();
        // Opens ah64's army mission 1; the next line completes the army and ah64 purchases so that
        // the menu takes this choice.
        PlayerPrefs.SetInt("ah64_army_1", 1);
        foreach (string p in new[] { "ah64", "army" }) InAppManager.finished("com.studio.helicopter." + p);
        Play("ah64", "army", 1);
        Transform heli = One("ah64(Clone)").transform;
        Assert.Contains("btnMissil: active", Host.Run("show btnMissil"));
        // Two direct launches; the click below must add two more, so four missiles exist
        // afterwards.
        Host.Run("call HudCanvas(Clone) ejectMissil", "call HudCanvas(Clone) ejectMissil");
        // Game.Count counts the boom text in the click's output, so one click must report exactly
        // two launches.
        Assert.Equal(2, Game.Count(Host.Run("call btnMissil onclick"), "BOOOOOOOOOOOOM BOOOOOOOOOOOOMM"));
        Vector3 left = heli.Find("MisselPivot01").position, right = heli.Find("MisselPivot02").position;
        GameObject[] missiles = All("Missil(Clone)");
        // The four launch points alternate left, right, left, right, so the pivots take turns
        // rather than firing together.
        Assert.Equal(new[] { left, right, left, right }, missiles.Select(m => m.transform.position));
        // The first missile leaves rolled 15 degrees, compared to three decimals.
        Assert.Equal(15f, missiles[0].transform.eulerAngles.z, 3);

        Host.Run("wait 0.5");
        // Half a second in, each missile flies faster than 1000 units a second, but its collider
        // is still off, so nothing near the launch point can be hit.
        Assert.All(missiles, s => Assert.True(s.GetComponent<Rigidbody>().velocity.magnitude > 1000f && !s.GetComponent<BoxCollider>().enabled));
        Assert.Contains("no contact: Missil(Clone) has no enabled collider", Host.Run("touch Missil(Clone) Helipad00"));
        Host.Run("wait 1.6");
        // At 2.1 s every collider is on.
        Assert.All(missiles, s => Assert.True(s.GetComponent<BoxCollider>().enabled));
        // Now a contact counts: one explosion spawns and only the touched missile goes, leaving
        // three.
        Host.Run("touch Missil(Clone) Helipad00", "wait 0.3");
        Assert.Single(All("Explosion(Clone)"));
        Assert.Equal(3, All("Missil(Clone)").Length);

        // Each enemy missile flies in 3 s to where the helicopter was when it left.
        Host.Run("wait 8");
        // Eight more seconds remove the other own missiles, while the base, firing once a second,
        // has launched 9 or 10; the range allows for timing at the edges.
        Assert.Empty(All("Missil(Clone)"));
        GameObject[] enemy = All("MissilEnemy(Clone)");
        Assert.InRange(enemy.Length, 9, 10);
        // Missiles that finished their 3 s flight sit on the helicopter's position; those still in
        // the air keep the count between 5 and 8.
        Assert.InRange(enemy.Count(m => (m.transform.position - heli.position).magnitude < 0.01f), 5, 8);
    }

    [Fact]
    public void ArmyMissionsFromTheSeventhTakeAnArmyHelicopterWithMissilesOrTheAlienUfoWithItsLaser()
    {
        Host.Menu();
        foreach (string p in new[] { "army", "ah64", "ufo" }) InAppManager.finished("com.studio.helicopter." + p);
        // With mission 6 open for all three aircraft, belli47 still does not start it, while ah64
        // does.
        foreach (string heli in new[] { "belli47", "ah64", "ufo" }) PlayerPrefs.SetInt(heli + "_army_6", 1);
        Play("belli47", "army", 6);
        Assert.False(MissionController.Ingame);
        Play("ah64", "army", 6);
        Assert.True(MissionController.Ingame);
        Assert.Contains("btnMissil: active", Host.Run("show btnMissil", "show btnLaser"));
        // Ends the ah64 game and waits a second before the next Play.
        Host.Run("call MissionController onButtonGameOver", "wait 1");
        Play("ufo", "army", 6);
        string buttons = Host.Run("show btnMissil", "show btnLaser");
        Assert.Contains("btnMissil: inactive", buttons);
        Assert.Contains("btnLaser: active", buttons);
        Host.Run("call HudCanvas(Clone) ejectLaser");
        // The laser spawns at the ufo's first missile pivot.
        Near(One("ufo(Clone)").transform.Find("MisselPivot01").position, One("Laser(Clone)").transform.position);
        // After 1.6 s the laser's contact counts: one explosion, and the laser is gone.
        Host.Run("wait 1.6", "touch Laser(Clone) Helipad00", "wait 0.3");
        Assert.Single(All("Explosion(Clone)"));
        Assert.Empty(All("Laser(Clone)"));
    }

    [Fact]
    public void WorldObjectsMoveTurnBlinkAndHideAsTheirScriptsSay()
    {
        Host.Menu();
        // Movers, after 8 s of the menu.
        Assert.True(At("PathToMove(Clone)").x > 5f && At("Ship").x > -1990f);
        // These snapshots are compared after the weather change and the helicopter swap below; the
        // gull's offset from the boat is flattened so that only its horizontal orbit is measured.
        Vector3 whale = At("whale"), boat = At("Boat"), gull = Flat(At("SimpleRotateAround") - boat);
        Assert.Equal(50, One("CloudCreating").transform.childCount);
        Assert.Equal("My Shaders/AlphaSelfIllum", One("CloudCreating").GetComponent<CloudCreating>().CloudMat.shader.name);
        // The car's paint is one of three materials.
        Assert.Contains(One("RandomCarMaterial").GetComponentInChildren<Renderer>().material.name, new[] { "carPaint_0", "carPaint_1", "carPaint_2" });
        // Hidden at first; the trigger entering shows the renderer, and its leaving hides it
        // again.
        Assert.False(One("ObjectHideWhenFar").GetComponent<Renderer>().enabled);
        Host.Run("touch ColisorTrigger ObjectHideWhenFar");
        Assert.True(One("ObjectHideWhenFar").GetComponent<Renderer>().enabled);
        Host.Run("leave ColisorTrigger ObjectHideWhenFar");
        Assert.False(One("ObjectHideWhenFar").GetComponent<Renderer>().enabled);
        Light light = One("LightTimer").GetComponent<Light>();
        // Sampled three times, half a second apart; both 0 and 1 must appear, so the light goes
        // fully on and fully off.
        float[] intensity = { light.intensity, 0f, 0f };
        Host.Run("call MenuController ChangeWeather true", "call MenuController ChangeWeather true", "call MenuController SelectHelicopter ah64", "wait 0.5");
        intensity[1] = light.intensity;
        Host.Run("wait 0.5");
        intensity[2] = light.intensity;
        Assert.Contains(0f, intensity);
        Assert.Contains(1f, intensity);
        Assert.NotEqual(whale, At("whale"));
        // The boat bobs within 0.2 of zero height and has moved vertically since the snapshot.
        Assert.InRange(At("Boat").y, -0.2f, 0.2f);
        Assert.NotEqual(boat.y, At("Boat").y);
        Vector3 around = Flat(At("SimpleRotateAround") - At("Boat"));
        // The gull keeps its radius around the boat, to one decimal, and has swept between 20 and
        // 40 degrees.
        Assert.Equal(gull.magnitude, around.magnitude, 1);
        Assert.InRange(Vector3.Angle(gull, around), 20f, 40f);
        Near(One("SmoothLookAt").transform.forward, (At("whale") - At("SmoothLookAt")).normalized);
        // The rain sits 15 units above the menu's helicopter.
        Near(UnityEngine.Object.FindObjectOfType<MenuController>().helicopterMenu.transform.position + 15f * Vector3.up, At("HeavyRain(Clone)"));
        Assert.NotEqual(Quaternion.identity, One("RotateRain").transform.rotation);
        Vector3 blade = One("TailRotor").transform.up;
        Host.Run("wait 0.1");
        // Vector3.Angle reads at most 180, so this 135, taken to whole degrees, also matches a
        // turn of 225 in the 0.1 s.
        Assert.Equal(135f, Vector3.Angle(blade, One("TailRotor").transform.up), 0);

        // In flight (belli47, landed): the ship holds, the rotor spins, lights and flares follow the camera.
        Host.Run("call MenuController SelectHelicopter belli47", "wait 0.5", "call MenuController Gamestart", "wait 1", "call MissionController OnlyDisableMisionCanvas", "wait 1");
        // In flight the ship stays put for half a second, while the main rotor turns.
        Vector3 ship = At("Ship");
        Quaternion rotor = One("MainRotor").transform.rotation;
        Host.Run("wait 0.5");
        Assert.Equal(ship, At("Ship"));
        Assert.NotEqual(rotor, One("MainRotor").transform.rotation);
        float rpm = One("belli47(Clone)").GetComponent<ChopperController>().PropellerRPM;
        // The fast blades' alpha is the rpm over 200, e.g. 100 rpm gives 0.5, compared to one
        // decimal.
        Assert.Equal(rpm / 200f, One("RotorScript").GetComponent<RotorScript>().fast.sharedMaterials[0].GetColor("_Color").a, 1);
        Transform cam = UnityEngine.Object.FindObjectOfType<GameCamera>().transform;
        Near(cam.rotation * Vector3.back, One("LightManager").transform.forward);
        // The look-at faces from itself toward the main rotor, then pitches 6 degrees about its
        // own x axis.
        Near(Quaternion.LookRotation(At("MainRotor") - At("TGSmoothLookAt")) * Quaternion.Euler(6, 0, 0) * Vector3.forward, One("TGSmoothLookAt").transform.forward);
        CorrectLens lens = One("HELICOPTER_LIGHTS").GetComponent<CorrectLens>();
        // Flare brightness is 18 over the camera's distance, clamped to 0.1..1: at 36 units it is
        // 0.5, within 18 it is 1, and beyond 180 it stays 0.1.
        Assert.Equal(Mathf.Clamp(18f / (cam.position - lens.transform.position).magnitude, 0.1f, 1f), One("WHITE_STROBE").GetComponent<LensFlare>().brightness, 2);

        // The sinking ship shows its boats at 3 s and its missiles at 9 s; their launcher fires once a second.
        Host.Run("touch BuyRescuePack belli47(Clone)", "wait 3.1");
        // Touching the pack sets off the sinking; at 3.1 s the boats are shown.
        Assert.Contains("boats: active", Host.Run("show boats"));
        Host.Run("wait 8");
        // At about 11 s the ship has rolled between 10 and 120 degrees.
        Assert.InRange(One("BuyRescuePack").transform.eulerAngles.z, 10f, 120f);
        Assert.Contains("missiles: active", Host.Run("show missiles"));
        // The launcher, shown at 9 s, has had about two seconds at one shot a second, so one or
        // two enemy missiles exist.
        Assert.InRange(All("MissilEnemy(Clone)").Length, 1, 2);

        // The mission switched the storm on: its cow circles it, and in a second mission its gusts turn that mission's helicopter.
        Vector3 cow = Flat(At("vaca(Clone)") - At("CheckBuyTvNewsPack"));
        Host.Run("wait 1");
        // In one second the cow turns 90 degrees around the centre on the ground plane, to whole
        // degrees.
        Assert.Equal(90f, Vector3.Angle(cow, Flat(At("vaca(Clone)") - At("CheckBuyTvNewsPack"))), 0);
        Host.Run("call MissionController onButtonGameOver", "wait 1", "call MenuController Gamestart", "wait 1", "call MissionController OnlyDisableMisionCanvas");
        // In a fresh mission, touching the storm's trigger shows the promotion canvas, and the
        // helicopter's hurricane yaw then exceeds 0.1 either way.
        Assert.Contains("PromotionCanvas: active", Host.Run("touch belli47(Clone) CheckBuyTvNewsPack", "wait 1", "show PromotionCanvas"));
        Assert.True(Mathf.Abs(One("belli47(Clone)").GetComponent<ChopperController>().yawHurricane) > 0.1f);

        // The orbiting view sways: its step changes every 3 to 5 s.
        Transform view = One("RotateCamAround").transform;
        // Pitch change over one second, wrapped into -180..180 by adding 540 and taking mod 360: a
        // move from 359 to 1 reads as 2, not -358.
        Func<float> sway = () => { float x = view.localEulerAngles.x; Host.Run("wait 1"); return (view.localEulerAngles.x - x + 540f) % 360f - 180f; };
        float before = sway();
        Host.Run("wait 5");
        // Five seconds later the step must differ from the one before.
        Assert.True(Mathf.Abs(sway() - before) > 0.002f);

        // The chased car (its model tipped 270) turns toward where it goes.
        Host.Run("call MissionController onButtonGameOver", "wait 1");
        // Opens free mission 6, the one with the chased car.
        PlayerPrefs.SetInt("belli47_free_6", 1);
        Play("belli47", "free", 6);
        // Ten seconds get the car moving; its heading is then taken from 0.2 s of travel.
        Host.Run("wait 10");
        Vector3 from = At("car(Clone)");
        Host.Run("wait 0.2");
        Vector3 way = Flat(At("car(Clone)") - from);
        // Builds the expected pose from the travel yaw and the model's 270 degree pitch, then
        // compares up axes, allowing 30 degrees.
        Assert.InRange(Vector3.Angle(Quaternion.Euler(270f, Quaternion.LookRotation(way).eulerAngles.y, 0f) * Vector3.up, One("car(Clone)").transform.up), 0f, 30f);

        // At quality level 4 the clouds are the full 50; six movers on the four points of the traffic path all set out.
        Game.Fresh();
        QualitySettings.SetQualityLevel(4);
        Scenes.Register();
        EngineHost.LoadScene("GameScene");
        One("PathMoveController").GetComponent<PathMoveController>().qtde = 6;
        // Six movers sharing four path points must print no exception.
        Assert.DoesNotContain("Exception", Host.Run("wait 1"));
        Assert.Equal(50, One("CloudCreating").transform.childCount);
        Assert.Equal(6, All("PathToMove(Clone)").Length);
    }

    [Fact]
    public void EngineSoundsStartWithTheEngineAndFollowTheThrottle()
    {
        Host.Menu();
        // Throttle at 0.2 for 2 s starts the engine, and both sound layers must then be playing.
        Host.Run("call MenuController Gamestart", "wait 0.1", "call MissionController OnlyDisableMisionCanvas", "set Slider 0.2", "wait 2");
        AudioSource idle = One("belli47(Clone)").transform.Find("TGEngine/idle").GetComponent<AudioSource>();
        AudioSource stage2 = One("belli47(Clone)").transform.Find("TGEngine/stage2").GetComponent<AudioSource>();
        Assert.True(idle.isPlaying && stage2.isPlaying);
        float idleVolume = idle.volume, pitch = stage2.pitch;
        Host.Run("set Slider 0.9", "wait 3");
        // Raising the throttle to 0.9 lowers the idle volume and raises the second stage's pitch.
        Assert.True(idle.volume < idleVolume && stage2.pitch > pitch);
    }

    [Fact]
    public void EditorToolsWriteMissionsIconsAndScreenshotsIntoTheWorkingFolder()
    {
        // A unique temp folder takes the tools' relative paths; the icon folder is created up
        // front.
        string cwd = Directory.GetCurrentDirectory(), dir = Path.Combine(Path.GetTempPath(), "worldtests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Assets", "Gizmos", "MainMenu", "HelicopterIcons"));
        try
        {
            // The current directory is process-wide, so it changes only inside try and is restored
            // in finally.
            Directory.SetCurrentDirectory(dir);
            Host.Start("GameScene");
            // The one-shot tools, saved with executar ticked, ran once.
            string start = Game.Printed();
            // The collider finder added none, and materials map to leaves and fence but never to
            // wall.
            Assert.Contains("Added: 0 No Added: 0", start);
            Assert.Contains("material Nature/Tree Creator Leaves (Shader) --> leaves", start);
            Assert.Contains("Cutout/Diffuse (Shader) --> fence", start);
            Assert.DoesNotContain("--> wall", start);
            // Both tools have cleared executar after their run.
            Assert.False(One("FindBoxColider").GetComponent<FindBoxColider>().executar || One("PathRaycast").GetComponent<PathRaycast>().executar);
            Assert.Contains("PathRaycast HIT: City y: 0", start);
            Assert.Equal(-800f, At("PathRaycast").y);
            // Renamed points are numbered from 0 in child order.
            Assert.Equal(new[] { "RenamePoints-w-0", "RenamePoints-w-1" }, One("RenamePoints").GetComponentsInChildren<PathPoint>().Select(p => p.name));

            // The same mission files as the committed ones; belli47's free style draws its pads without a seed.
            Assert.Contains("TERMINOU DE GERAR AS MISSOES", Host.Run("call MissionCreator createMissions"));
            // Each generated file is compared with the committed one at the same relative path,
            // 360 in all.
            string committed = Path.Combine(Game.Root, "Assets", "Resources", "Missions");
            string[] files = Directory.GetFiles(committed, "*.txt", SearchOption.AllDirectories);
            Assert.Equal(360, files.Length);
            foreach (string f in files)
            {
                string[] mine = File.ReadAllLines(Path.Combine(dir, "Assets", "Resources", "Missions", Path.GetRelativePath(committed, f))), theirs = File.ReadAllLines(f);
                // For belli47's free style only the first four lines must match; any other file
                // must match line for line.
                Assert.Equal(f.Contains("belli47/free") ? theirs.Take(4) : theirs, f.Contains("belli47/free") ? mine.Take(4) : mine);
            }

            // One icon a helicopter: the first call spawns one, each next call shoots it and spawns the next.
            string icons = Host.Run("call HelicopterMenuGenerator ScreenUpdate", "call HelicopterMenuGenerator ScreenUpdate", "call HelicopterMenuGenerator ScreenUpdate");
            Assert.Contains("PROCESSING: ah64(Clone)", icons);
            foreach (string heli in new[] { "belli47", "ah64" }) Png(Path.Combine(dir, "Assets", "Gizmos", "MainMenu", "HelicopterIcons", heli + "-menuicon.png"), 924, 506);

            // One click saves 15 shots across 14 folders, so one folder holds two.
            Host.Run("click Save ScreenShot");
            string[] shots = Directory.GetFiles(Path.Combine(dir, "ScreenShots"), "*.png", SearchOption.AllDirectories);
            Assert.Equal(15, shots.Length);
            Assert.Equal(14, shots.Select(Path.GetDirectoryName).Distinct().Count());
            foreach (string shot in shots)
            {
                // The size is taken from the name's second underscore-separated field as
                // WIDTHxHEIGHT, e.g. portrait_1024x768_0.png gives 1024 and 768.
                int[] size = Path.GetFileName(shot).Split('_')[1].Split('x').Select(int.Parse).ToArray();
                Png(shot, size[0], size[1]);
            }
        }
        finally
        {
            // Restored first so that later tests run from the original folder; then the temp tree
            // is deleted with its contents.
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(dir, true);
        }

        // ResizeTexture: nearest takes the source pixel at each step, bilinear blends between two, average takes the box around.
        Texture2D source = new Texture2D(4, 1);
        // A 4 by 1 source whose red values are 0, 0.2, 0.4 and 0.6.
        source.SetPixels(new[] { 0f, 0.2f, 0.4f, 0.6f }.Select(r => new Color(r, 0, 0, 1)).ToArray());
        Func<SaveScreenShot.ImageFilterMode, int, float[]> resize = (mode, w) => SaveScreenShot.ResizeTexture(source, mode, w, 1).GetPixels().Select(c => c.r).ToArray();
        // Halving with nearest takes source pixels 0 and 2.
        Assert.Equal(new[] { 0f, 0.4f }, resize(SaveScreenShot.ImageFilterMode.Nearest, 2));
        // Three wide steps 4/3 of a pixel: positions 0, 1.333 and 2.667, where 1.333 blends 0.2
        // and 0.4 into 0.267.
        Assert.Equal(new[] { 0f, 0.267f, 0.533f }, resize(SaveScreenShot.ImageFilterMode.Bilinear, 3).Select(r => (float)Math.Round(r, 3)));
        // The second value, 0.3, is the mean of 0.2 and 0.4.
        Assert.Equal(new[] { 0f, 0.3f }, resize(SaveScreenShot.ImageFilterMode.Average, 2).Select(r => (float)Math.Round(r, 3)));
        // Enlarged, the last column (and the second row, of the one-row source) takes the source's last pixel (row).
        Assert.Equal(new[] { 0f, 0f, 0.2f, 0.4f, 0.4f, 0.4f, 0.6f, 0.6f }, resize(SaveScreenShot.ImageFilterMode.Nearest, 8));
        // Eight wide steps half a pixel, so the values rise by 0.1 until they reach the last
        // pixel; both rows match, since the source has one.
        float[] bilinear = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.6f };
        Assert.Equal(bilinear.Concat(bilinear), SaveScreenShot.ResizeTexture(source, SaveScreenShot.ImageFilterMode.Bilinear, 8, 2).GetPixels().Select(c => (float)Math.Round(c.r, 3)));
    }

    // A real PNG file of that size.
    static void Png(string path, int width, int height)
    {
        // Reads the whole file to check its header.
        byte[] b = File.ReadAllBytes(path);
        // Only the first four signature bytes are compared.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, b.Take(4));
        // PNG puts IHDR first, so width and height are big-endian 32-bit values at bytes 16 and
        // 20; e.g. 0,0,3,156 gives 924.
        Assert.Equal(width, (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19]);
        Assert.Equal(height, (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
    }

    [Fact]
    public void ALiveryGoesOnTheAircraftsModelAndComesBackAfterARestart()
    {
        // Both starts share one prefs file, so the second reads what the first saved.
        string prefs = Path.GetTempFileName();
        try
        {
            // Start 0 applies and saves the livery; start 1 only restores it, and both must show
            // ah64_livery_1.
            for (int start = 0; start < 2; start++)
            {
                Game.Fresh();
                // Set before the splash loads, so that the load uses this file.
                EngineHost.PrefsFile = prefs;
                Scenes.Register();
                EngineHost.LoadScene("Splash");
                Host.Run("wait 8", "call MenuController SelectHelicopter ah64", "wait 0.5");
                Assert.Contains("ah64/Model: active, renderer on\n", Host.Run("show ah64/Model"));
                string shown = start == 0
                    ? Host.Run("call CustomAircraftController ChangeAircraftTexture ah64 1", "prefs SAVED_TEXTUREah64", "call CustomAircraftController ChangeAircraftTexture apache 1", "show ah64/Model")
                    : Host.Run("call CustomAircraftController RestoreSavedAircraftsTexture", "show ah64/Model");
                Assert.Contains("ah64/Model: active, renderer on texture ah64_livery_1", shown);
                // Contains with an empty string always passes, so this check and the next apply
                // only to the first start.
                Assert.Contains(start == 0 ? "SAVED_TEXTUREah64 = 2" : "", shown);
                Assert.Contains(start == 0 ? "No material found for aircraft apache" : "", shown);
                // Writes the prefs to the file for the next start.
                PlayerPrefs.Save();
            }
        }
        finally { File.Delete(prefs); }
    }
}

/*
 * Runs one helicopter mission from start to end: GameStart builds the HUD, spawns the objective
 * through GenerateObjetivo, sets the weather and day or night look, attaches the cameras and
 * starts the repeating distance and position samplers. While the static Ingame flag is set and
 * isFailed is clear, Update drives the HUD gauges from the helicopter's transform and rigidbody.
 * Objective scripts report back through the *Complete methods; most set nextt to 1 so
 * disableNextTimeCanvas adds a helipad stage, and CompleteMission shows the result and, five
 * seconds later, runs onButtonGameOver, which tears the mission down and hands control back to
 * menuController. A crash goes through MissionFailed either to the revive panel or to the same
 * teardown, and both revive paths restart the flight from lastPos. Mission packs are priced and
 * bought through Unibiller and InAppManager, keyed by auxBuyMission.
 */
using UnityEngine;
using System.Collections;
using System;
using VoxelBusters.NativePlugins;

public class MissionController : MonoBehaviour
{
    public Missions currentMission;
    public GameObject revivePanel;
    public Sprite[] buyMissionsImg;
    public GameObject buyMissionsBtn;
    public UnityEngine.UI.Text txtPriceMission;
    public GameObject[] RescuePoints;
    public GameObject[] WaterPoints;
    public GameObject[] Helipads;
    public GameObject[] HardPoints;
    public GameObject currentHelicopter;
    public GameObject HelipadSelected;
    public Canvas MissionCanvas;
    public Canvas PromotionCanvas;
    public GameObject camerasPrefab;
    public GameObject signobject;
    public GameObject[] RescueThings;
    public GameObject[] RescueWaterThings;
    public GameObject[] containerThings;
    public GameObject helipadSign;
    public GameObject dirigivel;
    public GameObject parachuteRing;
    public GameObject hardcoreRing;
    public GameObject parachute;
    public GameObject HelicopterInGame;
    public GameObject empty;
    public GameObject Fire;
    public  GameObject SignComum;
    public  GameObject GeoSign; 
    public  GameObject hudCanvas;
    public GameObject FirePipe;
    private GameObject newpipe;
    public  GameObject Baloon;
    public  GameObject Build;
    public GameObject LargeCubeSign;
    public GameObject[] WeatherPrefab;
    /// <summary>
    /// HUD script of the running mission; GameStart and revive overwrite it with the HUD they
    /// instantiate, and Update, the slider sampler and most handlers dereference it.
    /// </summary>
    [HideInInspector]
    private HudCanvasScript hudCanvasScript;
    public GameObject[] tvnewsprefab;
    public GameObject armyPackMission;
    public Material[] arrowInGameMat;
    public GameObject arrowInGameImg;
    private bool pipeison;
    private bool pipespawned;
    public float ammo;
    int random;
    public int difficulty;
    public MissionModes missionLevel;
    public string missionText;
    bool checkWayMission;
    public int tourCount;
    /// <summary>
    /// Static, so other scripts can read it without a reference; GameStart sets it true, while
    /// CompleteMission and onButtonGameOver set it false, which stops Update, the distance slider,
    /// lastPosition and the VIP clock.
    /// </summary>
    public static bool Ingame = false;
    public SetaPointToMission setaPointToMission;
	public MenuController menuController;
    private ChopperHealth chopperHealth;
    private HUDThrottle hudThrottle;
    private bool checkCompleteMission;
    public Material[] skybox;
    public GameObject[] BuysInGame;
    public MissionCreator missionCreator;
    public bool joystickenabled;
    bool umavezgerar;
    public UnityEngine.UI.Text MisisonCanvasButtonOkText;
    public Vector3 finalpointDist;
    float distanceFinal;
    /// <summary>
    /// Sampled every 5 seconds by lastPosition while flying and not failed; both revive paths put
    /// the helicopter back here.
    /// </summary>
    public Vector3 lastPos;
    /// <summary>
    /// 1 means the next disableNextTimeCanvas call opens the helipad stage through GerateHelipad; 0
    /// means it only flags the canvas.
    /// </summary>
    public int nextt;
    bool DisableCanvasUpdate;
    public Light directional;
    public AudioClip[] rain;
    public GameObject cameraToShake;
    public Renderer trees;
    public CloudCreating cloudCreating;
    //Textures & Matrials
    public Material city;
    public Material grass;
    public Material park;
    public Material road;
    public Material Bridge;
    //Textures
    public Texture[] cityTex;
    public Texture[] grassTex;
    public Texture[] parkTex;
    public Texture[] roadTex;
    public Cubemap[] cubeMaps;
    
    //helicoptersMaterials
    public Material[] helicoptersMaterials;
    //oceanMaterials
    public Material[] oceanMateriais;
    /// <summary>
    /// Indexed by ChangeTexDayaNight: 0 and 2 are the day and night ground shaders, 1 and 3 the day
    /// and night city shaders, 4 and 5 the helicopter shaders below quality level 2, and 6 and 7
    /// the helicopter shaders at level 2 and above.
    /// </summary>
    public Shader[] dayAnight;

    /// <summary>
    /// Index 0 is the day ocean top colour and index 1 the night one.
    /// </summary>
    public Color[] oceanColors = new Color[2];

    private RectTransform angularrect;
    public Material GlassMat;
    public AudioClip[] SoundEffects;
    private AudioSource thisaudio;
    private GameObject hud;
    public GameObject setaFather;

    private void Start()
    {
        // Picks up whatever HUD already exists; GameStart replaces it with the HUD it builds.
        hudCanvasScript = FindObjectOfType<HudCanvasScript>();
        trees.material.shader = Shader.Find("Mobile/Particles/VertexLit Blended");

        thisaudio = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Any i of 0 selects the day set and every other value the night set; createWeater passes the
    /// gameTime preference straight in.
    /// </summary>
    public void ChangeTexDayaNight(int i)
    {
        if (i == 0)
        {
            //Shaders
            city.shader = dayAnight[1];
            grass.shader = dayAnight[0];
            park.shader = dayAnight[0];
            road.shader = dayAnight[0];
            Bridge.shader = dayAnight[0];
            //Texturas
            city.mainTexture = cityTex[0];
            city.SetTexture("_Cube", cubeMaps[0]);
            grass.mainTexture = grassTex[0];
            park.mainTexture = parkTex[0];
            road.mainTexture = roadTex[0];
            Bridge.mainTexture = roadTex[0];
            oceanMateriais[0].SetColor("_TopColor", oceanColors[0]);
            oceanMateriais[1].SetColor("_TopColor", oceanColors[0]);
            foreach (Material mat in helicoptersMaterials)
            {
                mat.SetTexture("_Cube", cubeMaps[0]);
            }
        }
        else
        {
            //Shaders
            city.shader = dayAnight[3];
            grass.shader = dayAnight[2];
            park.shader = dayAnight[2];
            road.shader = dayAnight[2];
            Bridge.shader = dayAnight[2];
            //Textures
            city.mainTexture = cityTex[1];
            city.SetTexture("_Cube", cubeMaps[1]);
            grass.mainTexture = grassTex[1];
            park.mainTexture = parkTex[1];
            road.mainTexture = roadTex[1];
            Bridge.mainTexture = roadTex[1];
            oceanMateriais[0].SetColor("_TopColor", oceanColors[1]);
            oceanMateriais[1].SetColor("_TopColor", oceanColors[1]);
            foreach (Material mat in helicoptersMaterials)
            {
                mat.SetTexture("_Cube", cubeMaps[1]);
            }
        }
        //qualitySettings
        if (QualitySettings.GetQualityLevel() < 2)
        {
            //Shaders
            if (i == 0)
            {
                //day
                city.shader = dayAnight[0];
                grass.shader = dayAnight[0];
                park.shader = dayAnight[0];
                road.shader = dayAnight[0];
                Bridge.shader = dayAnight[0];
            }
            else 
            {
                city.shader = dayAnight[2];
                grass.shader = dayAnight[2];
                park.shader = dayAnight[2];
                road.shader = dayAnight[2];
                Bridge.shader = dayAnight[2];
            }
            //Materiais dos helicopteros
            foreach (Material mat in helicoptersMaterials)
            {
                // Materials on the glass shader keep it; every other helicopter material is
                // switched by whether its current shader name contains "double", compared in lower
                // case.
                if (mat.shader.name != "Glass Reflective")
                {
                    if (mat.shader.name.ToLower().Contains("double"))
                    {
                        mat.shader = dayAnight[4];
                    }
                    else
                    {
                        mat.shader = dayAnight[5];
                    }
                }
            }

        }
        else
        {
            if (i == 0)
            {
                //Shaders
                city.shader = dayAnight[1];
                grass.shader = dayAnight[0];
                park.shader = dayAnight[0];
                road.shader = dayAnight[0];
                Bridge.shader = dayAnight[0];
            }
            else 
            {
                city.shader = dayAnight[3];
                grass.shader = dayAnight[2];
                park.shader = dayAnight[2];
                road.shader = dayAnight[2];
                Bridge.shader = dayAnight[2];
            }
            //Materiais dos helicopteros
            foreach (Material mat in helicoptersMaterials)
            {
                if (mat.shader.name != "Glass Reflective")
                {
                    if (mat.shader.name.ToLower().Contains("double"))
                    {
                        mat.shader = dayAnight[6];
                    }
                    else
                    {
                        mat.shader = dayAnight[7];
                    }
                }
            }
        }
    }
#region Sliders e Velocidades Envolvidas

    Rigidbody heliRigid;
    float Altitude, altitudeSpeed, heliVelocity, verticalSpeed;
    ChopperController Chopper;
    public bool isFailed;
    public bool revived;
    /// <summary>
    /// Runs only during a live flight, after GameStart or a revive has set Chopper, heliRigid and
    /// angularrect, which this method reads without null checks.
    /// </summary>
    void Update()
    {

        if (Ingame == true && isFailed == false && HelicopterInGame != null)
        {
            Altitude = HelicopterInGame.transform.position.y;
            hudCanvasScript.altitudeText.text = Altitude.ToString("F0");
            altitudeSpeed = Chopper.altitudeSpeed;
            // The big needle turns 0.036 degrees per unit of height, so 10000 units is one full
            // turn; the small needle turns 3.6 degrees per unit, one turn per 100 units.
            hudCanvasScript.altitudeSpeedArrow.transform.localRotation = Quaternion.Euler(0f, 0f, -(Altitude * 0.036f));
            hudCanvasScript.altsmallArrow.transform.localRotation = Quaternion.Euler(0f, 0f, -(Altitude * 3.6f));

            // Adds the x and z velocity components, scales by 2.5 and takes the magnitude of the
            // result; for x 10 and z 6 that is 40 km/h, shown as 25 mph after the 0.6213712
            // km-to-mile factor.
            heliVelocity = (heliRigid.velocity.x + heliRigid.velocity.z) * 2.5f;
            if (heliVelocity < 0)
            {
                heliVelocity *= -1;
            }
            hudCanvasScript.heliVelocityTextKMH.text = heliVelocity.ToString("F0");
            hudCanvasScript.heliVelocityTextMPH.text = (heliVelocity * 0.6213712f).ToString("F0");
            // The needle rests at -20 degrees and moves 1.5 degrees clockwise per km/h, so 40 km/h
            // puts it at -80.
            hudCanvasScript.speedArrownew.transform.rotation = Quaternion.Euler(0f, 0f, (-20 + (-heliVelocity * 1.5f)));
            verticalSpeed = heliRigid.velocity.y;
            // At zero vertical speed the angle is 450 degrees, the same as 90; each unit per
            // second of climb turns it back by 5 degrees.
            hudCanvasScript.verticalSpeedArrow.transform.localRotation = Quaternion.Euler(0f, 0f, (90 - verticalSpeed) * 5f);

            // Euler x comes back in 0 to 360, so values over 180 are shifted down to make nose-up
            // pitch negative; 350 becomes -10, which is used as the pitch bar's height.
            if (HelicopterInGame.transform.localEulerAngles.x > 180)
            {
                angularrect.anchoredPosition = new Vector2(angularrect.anchoredPosition.x, HelicopterInGame.transform.localEulerAngles.x - 360);
            }
            else
            {
                angularrect.anchoredPosition = new Vector2(angularrect.anchoredPosition.x, HelicopterInGame.transform.localEulerAngles.x);
            }
            // Roll is mirrored onto the attitude instrument by negating the local z angle.
            hudCanvasScript.AngularInst.transform.rotation = Quaternion.Euler(0f, 0f, -HelicopterInGame.transform.localEulerAngles.z);
        }
    }


    /// <summary>
    /// Called every 0.5 s through InvokeRepeating from GameStart and revive, and cancelled in
    /// onButtonGameOver.
    /// </summary>
    void SliderCalculateDistance()
    {
        if (hudCanvasScript == null || Ingame == false)
        {
            return;
        }
        if (isFailed == false)
        {
            hudCanvasScript.distanceSlider.value = distanceFinal - Vector3.Distance(HelicopterInGame.transform.position, finalpointDist);
            // The slider fills as the helicopter closes in: with distanceFinal 1500 and 80 units
            // left the value is 1420, which reaches the 1400 threshold and punches the objective
            // marker.
            if (hudCanvasScript.distanceSlider.value >= distanceFinal - 100F)
            {
                iTween.PunchScale(hudCanvasScript.objetivoSlider.gameObject, new Vector3(1, 1, 1), 2);
            }
        }
    }
    #endregion

    #region Visual Changes
    //Mission Failed e acaba o jogo
    public void MissionFailed()
    {
        setaFather.SetActive(false); // seta que aponta pra onde você tem que ir.
        isFailed = true;// o isFailed aqui controla todos os ambientes para que não sejam chamados após o failed exemplo:o helicoptero não são mais destruidos.
        hudCanvasScript.ejectRope(false);
        cameraToShake.AddComponent<CameraShake>(); // adiciona a opção de chacoalho na camera
        contadorDisable = 3;
        DisableCanvasUpdate = true;
        // The death coroutine waits 3 seconds, hides the message canvas and HUD, fades to black
        // over 1 second, then picks game over or the revive offer.
        StartCoroutine (ReloadSceneDie());

    }
    // espera cinco segundos antes de voltar ao menu
    IEnumerator ReloadSceneWin()
    {
        // Gives the completion message 5 seconds on screen before the fade and teardown.
        yield return new WaitForSeconds(5);
        MissionCanvas.gameObject.SetActive(false);
        // Looks the HUD up again instead of using hudCanvasScript and removes it before fading
        // out.
        HudCanvasScript h = FindObjectOfType<HudCanvasScript>();
        if (h != null)
        {
            Destroy(h.gameObject);
            h.gameObject.SetActive(false);
        }
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1.0f, 1.0f);
        yield return new WaitForSeconds(1);    
        onButtonGameOver();
    }

    IEnumerator ReloadSceneDie()
    {//função com valores parecidos da superior, mesma coisa, na pratica.
        yield return new WaitForSeconds(3);
        MissionCanvas.gameObject.SetActive(false);
        // The HUD is only hidden here, so ReviveMode2 can show the same instance again; revive
        // destroys it and builds a new one.
        hud.gameObject.SetActive(false);
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1.0f, 1.0f);
        yield return new WaitForSeconds(1);
        // revive leaves revived set, so a crash after that kind of revive skips the offer and goes
        // straight to game over; ReviveMode2 clears the flag at its end, so the offer can appear
        // again.
        if (revived)
        {
            onButtonGameOver();
        }
        else
        {
            revivePanel.gameObject.SetActive(true);// se tiver a opção de usar um continue aparece a tela perguntando se você quer usar
        }
    }

    /// <summary>
    /// Tears the mission down and returns to the menu; every path out of a mission, won or lost,
    /// ends here.
    /// </summary>
    public void onButtonGameOver()
    {
        setaFather.SetActive(false);
        // Reset so the next mission can unlock progress again in CompleteMission.
        checkCompleteMission = false;
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(0f, 1f);
        revivePanel.gameObject.SetActive(false);
		// Both objective objects and both helicopter objects are removed; objMissao0 may be the
		// helipad sign when the helipad stage has started.
		Destroy (objMissao0);
		Destroy (objMissao1);
        Destroy(currentHelicopter);
        Destroy(HelicopterInGame);
        menuController.gameObject.SetActive(true);
        menuController.helicopterMenu.SetActive(true);
        if (hudCanvasScript != null)
        {
            Destroy(hudCanvasScript.gameObject);
        }
        // Objects tagged Ripple are cleared both here and at GameStart, so none carry over between
        // flights.
        GameObject[] nativeObjects = GameObject.FindGameObjectsWithTag("Ripple");
        for(int i = 0; i < nativeObjects.Length; i++)
        {
            if (nativeObjects[i] != null)
            {
                Destroy(nativeObjects[i]);
            }
        }
        MissionController.Ingame = false;
        isFailed = false;
		// With Ingame already false, createWeater restores the lighting for the menu without
		// starting or stopping the helicopter's audio; Destroy only takes effect at the end of the
		// frame, so HelicopterInGame is still readable inside that call.
		createWeater ();
        heliRigid = null;
        Destroy(chopperHealth);
        chopperHealth = null;
        // Stops the 0.5 s slider sampler; the 5 s lastPosition sampler is not cancelled here but
        // does nothing while Ingame is false.
        CancelInvoke("SliderCalculateDistance");
        menuController.GetLastHelicopter();
        menuController.CheckHelicopterMissions();
        menuController.changeMission();
        menuController.checkIconPlay();
		menuController.CheckFuel ();
        PelroVex.ShowInterstitial();
    }

    /// <summary>
    /// On the Windows 10 and macOS platform families the revive is granted at once through
    /// ReviveMode2; elsewhere the request goes to PelroVex.ShowRewarded. The direction arrow is
    /// shown again in both cases.
    /// </summary>
    public void onButtonWatchVideo()
    {
        if (PublishSettingsController.publishingPlatform.platformFamily == PublishingPlatform.PlatformFamily.Windows10 || PublishSettingsController.publishingPlatform.platformFamily == PublishingPlatform.PlatformFamily.AppleMacOSX)
        {
            ReviveMode2();
        }
        else
        {
            PelroVex.ShowRewarded();
        }
        setaFather.SetActive(true);
    }
   
    /// <summary>
    /// Revives in place: the crashed helicopter and hidden HUD are reused, the aircraft is reset to
    /// lastPos with zero rotation and zero linear and angular velocity, and the throttle is set to
    /// full.
    /// </summary>
    public void ReviveMode2()
    {
        HelicopterInGame.SetActive(true);
        hud.gameObject.SetActive(true);
        Chopper.enabled = true;
        chopperHealth.model.SetActive(true);
        HelicopterInGame.transform.rotation = Quaternion.Euler(Vector3.zero);
        HelicopterInGame.transform.position = lastPos;

        revived = true;
        revivePanel.gameObject.SetActive(false);
        hudThrottle = FindObjectOfType<HUDThrottle>();
        hudThrottle.slider.value = 1f;
        Chopper.isLanded = false;
        Chopper.engineStatus(true);
        // The propeller is forced to 100 RPM half a second later, after the engine has been
        // restarted below.
        Invoke("rpmset", 0.5f);
        setaPointToMission.getHelicopterAndPad();
        Chopper.engineStatus(true);
        Chopper.StartEngine();
        HelicopterInGame.GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (hudCanvasScript.haveropeinthismode)
        {
            hudCanvasScript.ejectRope(true);
        }
        else
        {
            hudCanvasScript.ejectRope(false);
        }
        HelicopterInGame.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        isFailed = false;
        // The President's clock, stopped by the crash, runs on from where it stopped.
        if (hudCanvasScript.textVip.activeSelf && TempoVip > 0)
        {
            StartCoroutine(TempoIE());
        }

        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(0f, 1f);


        // Replays the clip held in chopperHealth.aux once, without looping, when the health script
        // reports its audio was playing.
        if (chopperHealth.audioisplaying) {
            chopperHealth.thisaudio.clip = chopperHealth.aux;
            chopperHealth.thisaudio.loop = false;
            chopperHealth.thisaudio.Play();
        }
        menuController.shadowObject.gameObject.SetActive(true);
        // Clears the health script's destruction flags so the revived helicopter can crash and be
        // handled again.
        chopperHealth.isDestroying = false;
        chopperHealth.chopperDestroied = false;
        chopperHealth.restartingNow = false;
        revived = false;
    }

    /// <summary>
    /// Revives with a fresh helicopter: the old one is destroyed, a new one is spawned at lastPos,
    /// and the HUD, cameras, controls and samplers are rebuilt as GameStart does.
    /// </summary>
    public void revive()
    {
        // Destroyed at once, so that the lookups below find the new helicopter and not this one.
        DestroyImmediate(HelicopterInGame.gameObject);
        revived = true;
        revivePanel.gameObject.SetActive(false);
        // Picks the flyable prefab whose name equals menuController.indiceHelicotper; if several
        // match the last wins, and if none does novoHelicopter keeps its previous value.
        for (int i = 0; i < menuController.TrueFlyHeli.Length; i++)
        {
            if (menuController.indiceHelicotper == menuController.TrueFlyHeli[i].name)
            {
                novoHelicopter = menuController.TrueFlyHeli[i];
            }
        }
        HelicopterInGame = Instantiate(novoHelicopter, lastPos, Quaternion.identity) as GameObject;
        setaPointToMission.getHelicopterAndPad();

        // A new HUD replaces the old one, so every HUD reference (angularrect, the throttle, the
        // joystick) is looked up again below.
        Destroy(hud);
        hud = Instantiate(hudCanvas) as GameObject;
        hudCanvasScript = hud.GetComponent<HudCanvasScript>();
        hudCanvasScript.missionController = this.gameObject.GetComponent<MissionController>();

        angularrect = hudCanvasScript.AngularInst.GetComponent<RectTransform>();

        hudCanvasScript.distanceSlider.gameObject.SetActive(true);
        // Starts the 0.5 s distance sampler again; distanceFinal and finalpointDist keep their
        // values from the current stage.
        InvokeRepeating("SliderCalculateDistance", .5f, .5f);
        hudCanvasScript.instruments.SetActive(true);
        hudCanvasScript.mapPoint.SetActive(true);
        hudCanvasScript.map.SetActive(true);

        hudThrottle = FindObjectOfType<HUDThrottle>();
        Chopper = FindObjectOfType<ChopperController>();
        Chopper.isLanded = false;
        // A Control preference other than 0 means on-screen stick: the Manche panel is shown and
        // the new controller gets the HUD's Joystick.
        if (PlayerPrefs.GetInt("Control") != 0)
        {
            hudCanvasScript.Manche.SetActive(true);
            Chopper.joystick = FindObjectOfType<Joystick>();
        }
        heliRigid = HelicopterInGame.GetComponent<Rigidbody>();
        // The camera rig is parented to the new helicopter, and cameraToShake is pointed at its
        // CameraFly child so MissionFailed shakes the right camera.
        GameObject cam = Instantiate(camerasPrefab) as GameObject;
        cam.transform.parent = Chopper.transform;
        cam.transform.localPosition = Vector3.zero;
        cam.transform.localEulerAngles = Vector3.zero;
        cameraToShake = cam.GetComponentInChildren<CameraFly>().gameObject;
        chopperHealth = FindObjectOfType<ChopperHealth>();
        hudThrottle.slider.value = 1f;

        Invoke("rpmset", 0.5f);
        setaPointToMission.getHelicopterAndPad();
        Chopper.engineStatus(true);
        // Gives the respawned helicopter an upward speed of 100 so it starts climbing instead of
        // falling from lastPos.
        HelicopterInGame.GetComponent<Rigidbody>().velocity = new Vector3(0f, 100f, 0f);

        isFailed = false;

        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(0f, 1f);
    }
    /// <summary>
    /// Invoked by name, 0.5 s after either revive path restarts the engine.
    /// </summary>
    void rpmset()
    {
        Chopper.PropellerRPM = 100f;
    }
    #endregion

    #region Mission Generator and Mission Complete

    /// <summary>
    /// The objective object of the current stage; GenerateObjetivo spawns it and GerateHelipad
    /// replaces it with the helipad sign.
    /// </summary>
    [HideInInspector]
    public GameObject objMissao0;
    /// <summary>
    /// The marker sign spawned with the objective; it may be parented to objMissao0 or detached to
    /// follow a special helipad.
    /// </summary>
    GameObject objMissao1;
    /// <summary>
    /// Set to the spawn point when it is Helipad05 or Helipad07, where the marker gets a
    /// helipadFollowObjective component instead of staying put.
    /// </summary>
    [HideInInspector]
    public GameObject objetivoespecial;

    /// <summary>
    /// Maps each mission mode to the text shown when the mission starts; GameStart stores the
    /// result in missionText.
    /// </summary>
    public static string GetMissionDescription(MissionModes missionMode)
    {
        switch (missionMode)
        {
            case MissionModes.BombTransport:
                return "Get the bomb CONTAINER in the secret base.";
            case MissionModes.CompleteTour:
                return "Complete the sightseeing TOUR.";
            case MissionModes.CoverGTA:
                return "COVER the Grand Theft Auto!";
            case MissionModes.DestroyBalloon:
                return "DESTROY the hijacked balloon.";
            case MissionModes.DestroyBase:
                return "DESTROY the terrorist base on the city!";
            case MissionModes.DestroyCar:
                return "DESTROY the drug dealer car.";
            case MissionModes.ExtinguishFire:
                return "The city is on fire! EXTINGUISH the flames now!";
            case MissionModes.FilmTornado:
                return "New TORNADO starting in the city! Cover it now!";
            case MissionModes.FlyBlimp:
                return "FLY around the Blimp.";
            case MissionModes.FlyRisky:
                return "Fly through the RISKY point.";
            case MissionModes.InspectBoat:
                return "Inspect the suspicious BOAT offshore.";
            case MissionModes.RescueVictim:
                return "RESCUE the victim on the city!";
            case MissionModes.SearchObject:
                return "SEARCH for a suspicious object in the city.";
            case MissionModes.TransportCargo:
                return "TRANSPORT a important cargo.";
            case MissionModes.TransportParachute:
                return "TRANSPORT the customer to jump with his parachute.";
            case MissionModes.TransportPresident:
                return "TRANSPORT the President on time!";
            case MissionModes.TransportVIP:
                return "TRANSPORT the V.I.P. customer.";
            default:
                // An unhandled mode logs an error and falls through to return an empty string.
                Debug.LogError("Tipo " + missionMode.ToString() + " nao esperado !");
                break;
        }
        return string.Empty;
    }

    [HideInInspector]
    public Mission selectedMission;
    /// <summary>
    /// HelicopterInGame must already hold the spawned helicopter: its AircraftInfo picks the weapon
    /// buttons and its position is the starting point for the objective distance, the weather and
    /// the camera rig.
    /// </summary>
    public void GameStart()
    {
        pipeison = false;
        pipespawned = false;
        arrowInGameImg.gameObject.GetComponent<MeshRenderer>().material = arrowInGameMat[0];
        menuController.helicopterMenu.SetActive(false);
        hud = Instantiate(hudCanvas) as GameObject;
        hudCanvasScript = hud.GetComponent<HudCanvasScript>();
        hudCanvasScript.missionController = this.gameObject.GetComponent<MissionController>();
        // Army-category helicopters get the missile button; the helicopter named "alien ufo",
        // compared in lower case, gets the laser.
        if (HelicopterInGame.GetComponent<AircraftInfo>().aircraftCategory.ToString().ToLower() == "army")
        {
            hudCanvasScript.btnMissil.gameObject.SetActive(true);
        }
        else if(HelicopterInGame.GetComponent<AircraftInfo>().aircraftName.ToString().ToLower() == "alien ufo")
        {
            hudCanvasScript.btnLaser.gameObject.SetActive(true);
        }
        missionTxt = false;
        GameObject[] nativeObjects = GameObject.FindGameObjectsWithTag("Ripple");
        for (int i = 0; i < nativeObjects.Length; i++)
        {
            if (nativeObjects[i] != null)
            {
                Destroy(nativeObjects[i]);
            }
        }
        // Set before the objective is built; Update does not run until this method returns, by
        // which point Chopper, heliRigid and angularrect are assigned.
        Ingame = true;
        Destroy(currentHelicopter);

		missionText = GetMissionDescription (missionLevel);

		// Each mode picks the object to spawn, the array of spawn points indexed by
		// missionIdFinal, the marker sign, whether to lift the object to a random height (altura
		// 1) and whether to parent the sign to it (filho 1).
		switch (missionLevel) {
		case MissionModes.BombTransport:
			checkWayMission = false;
			hudCanvasScript.ejectRope (true);
			GenerateObjetivo (armyPackMission, WaterPoints, empty, 0, 0, missionText);
			break;
		case MissionModes.InspectBoat:
			checkWayMission = false;
			GenerateObjetivo (RescueWaterThings [2], WaterPoints, LargeCubeSign, 0, 0, missionText);
			break;
		case MissionModes.TransportParachute:
			checkWayMission = false;
			GenerateObjetivo (parachuteRing, RescuePoints, GeoSign, 1, 0, missionText);
			break;
		case MissionModes.CoverGTA:
			checkWayMission = true;
			// The int overload of Random.Range excludes its upper bound, so this picks element 1
			// or 2, never the tornado prefab at 0.
			GenerateObjetivo (tvnewsprefab [UnityEngine.Random.Range (1, 3)], RescuePoints, empty, 0, 0, missionText);
			break;
		case MissionModes.FlyBlimp:
			checkWayMission = false;
			GenerateObjetivo (dirigivel, RescuePoints, GeoSign, 1, 1, missionText);
			break;
		case MissionModes.FlyRisky:
			checkWayMission = false;
			GenerateObjetivo (hardcoreRing, HardPoints, GeoSign, 0, 0, missionText);
			break;
		case MissionModes.ExtinguishFire:
			checkWayMission = false;
			GenerateObjetivo (Fire, RescuePoints, GeoSign, 0, 0, missionText);
			break;
		case MissionModes.TransportCargo:
			checkWayMission = false;
			hudCanvasScript.ejectRope (true);
			GenerateObjetivo (containerThings [UnityEngine.Random.Range (0, containerThings.Length)], RescuePoints, empty, 0, 0, missionText);
			break;
		case MissionModes.FilmTornado:
			checkWayMission = false;
			// For this mode missionIdFinal counts through WaterPoints first and then RescuePoints;
			// with 5 water points an id of 7 is reduced to 2 and spawns at RescuePoints[2]. The
			// field itself keeps the reduced value.
			if (missionIdFinal >= WaterPoints.Length) {
				missionIdFinal -= WaterPoints.Length;
				GenerateObjetivo (tvnewsprefab [0], RescuePoints, empty, 0, 0, missionText);
			} else {
				GenerateObjetivo (tvnewsprefab [0], WaterPoints, empty, 0, 0, missionText);
			}
			break;
		case MissionModes.SearchObject:
			checkWayMission = false;
			GenerateObjetivo (RescueWaterThings [UnityEngine.Random.Range (0, 2)], WaterPoints, LargeCubeSign, 0, 0, missionText);
			break;
		case MissionModes.DestroyBase:
			checkWayMission = false;
			GenerateObjetivo (Build, RescuePoints, signobject, 0, 0, missionText);
			break;
		case MissionModes.DestroyBalloon:
			checkWayMission = false;
			GenerateObjetivo (Baloon, RescuePoints, GeoSign, 1, 0, missionText);
			break;
		case MissionModes.DestroyCar:
			checkWayMission = true;
			GenerateObjetivo (tvnewsprefab [UnityEngine.Random.Range (1, 3)], RescuePoints, empty, 0, 0, missionText);
			break;
		case MissionModes.RescueVictim:
			checkWayMission = false;
			GenerateObjetivo (RescueThings [UnityEngine.Random.Range (0, RescueThings.Length)], WaterPoints, signobject, 0, 0, missionText);
			break;
		case MissionModes.CompleteTour:
			checkWayMission = false;
			GenerateObjetivo (empty, RescuePoints, SignComum, 0, 0, missionText);
			break;
		case MissionModes.TransportVIP:
			checkWayMission = false;
			// Transport missions spawn nothing at the point itself; the helipad marker is the
			// objective and the arrow takes its second material.
			GenerateObjetivo (empty, Helipads, helipadSign, 0, 0, missionText);
			arrowInGameImg.gameObject.GetComponent<MeshRenderer> ().material = arrowInGameMat [1];
			break;
		case MissionModes.TransportPresident:
			checkWayMission = false;
			GenerateObjetivo (empty, Helipads, helipadSign, 0, 0, missionText);
			arrowInGameImg.gameObject.GetComponent<MeshRenderer> ().material = arrowInGameMat [1];
			// Must run after GenerateObjetivo, since the clock is sized from the distance to
			// objMissao0.
			VipEnableTimer ();
             break;
		}

        // Needs HelicopterInGame in place, because the weather prefab is spawned at its position.
        createWeater();

        angularrect = hudCanvasScript.AngularInst.GetComponent<RectTransform>();
        hudCanvasScript.distanceSlider.gameObject.SetActive(true);
        InvokeRepeating("SliderCalculateDistance", .5f, .5f);
        hudCanvasScript.instruments.SetActive(true);
        hudCanvasScript.mapPoint.SetActive(true);
        hudCanvasScript.map.SetActive(true);

        Chopper = FindObjectOfType<ChopperController>();
        Debug.Log("Calibrou");
        heliRigid = HelicopterInGame.GetComponent<Rigidbody>();
        GameObject cam = Instantiate(camerasPrefab) as GameObject;
        cam.transform.parent = Chopper.transform;
        cam.transform.localPosition = Vector3.zero;
        cam.transform.localEulerAngles = Vector3.zero;
        
        cameraToShake = cam.GetComponentInChildren<CameraFly>().gameObject;
        
        chopperHealth = FindObjectOfType<ChopperHealth>();
        // Samples the revive position every 5 seconds, first after 5 seconds.
        InvokeRepeating("lastPosition", 5f, 5f);
        // Glass reflection colour is set to opaque white for each flight.
        GlassMat.SetColor("_ReflectColor", new Color(1, 1, 1, 1));


        setaFather.SetActive(true);
        setaPointToMission.getHelicopterAndPad();
        foreach (GameObject buy in BuysInGame) buy.SetActive(true);
        // Control preference 0 leaves keyboard or tilt input and no joystick; other values show
        // the on-screen stick and hand it to the controller on the object tagged Helicopter.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            joystickenabled = false;
        }
        else
        {
            hudCanvasScript.Manche.SetActive(true);
            GameObject.FindWithTag("Helicopter").GetComponent<ChopperController>().joystick = FindObjectOfType<Joystick>();
            joystickenabled = true;

        }
    }

    /// <summary>
    /// Skips sampling once the helicopter has failed, so lastPos keeps the last point before the
    /// crash.
    /// </summary>
    void lastPosition()
    {
        if (MissionController.Ingame == true && isFailed == false)
        {
            lastPos = HelicopterInGame.transform.position;
        }
    }

    GameObject newWeather;
    /// <summary>
    /// The gameWeather preference picks the weather (0 clear, n uses WeatherPrefab[n - 1]) and
    /// gameTime picks day (0) or night; each of the six combinations sets its own skybox, ambient,
    /// sun, fog and tree colours.
    /// </summary>
    void createWeater()
    {
        if (PlayerPrefs.GetInt("gameWeather") != 0)
        {
            if (newWeather != null)
            {
                Destroy(newWeather);
            }
            // Any earlier weather instance is destroyed first so only one follows a flight; the
            // new one is placed at the helicopter.
            newWeather = Instantiate(WeatherPrefab[PlayerPrefs.GetInt("gameWeather") - 1], HelicopterInGame.transform.position, Quaternion.identity) as GameObject;

            // A prefab whose name contains "heavy", in any case, counts as heavy rain: rain clip
            // 0, skyboxes 4 and 5, and the darkest colours.
            if (newWeather.gameObject.name.ToLower().Contains("heavy"))
            {
                HelicopterInGame.GetComponent<AudioSource>().clip = rain[0];
                HelicopterInGame.GetComponent<AudioSource>().Play();

                if (PlayerPrefs.GetInt("gameTime") == 0)
                {
                    // The tree emission grey is 120/255, written out as a decimal.
                    trees.material.SetColor("_EmisColor", new Color(0.47058823529411764705882352941176f, 0.47058823529411764705882352941176f, 0.47058823529411764705882352941176f));
                    RenderSettings.ambientSkyColor = new Color(80 / 255f, 80 / 255f, 80 / 255f);
                    RenderSettings.skybox = skybox[4];
                    directional.color = new Color(80 / 255f, 80 / 255f, 72 / 255f);
                    RenderSettings.fogColor = new Color(62 / 255f, 71 / 255f, 79 / 255f);
                }
                else
                {
                    // Night heavy-rain tree grey is 60/255.
                    trees.material.SetColor("_EmisColor", new Color(0.23529411764705882352941176470588f, 0.23529411764705882352941176470588f, 0.23529411764705882352941176470588f));
                    RenderSettings.ambientSkyColor = new Color(30 / 255f, 30 / 255f, 30 / 255f);
                    RenderSettings.skybox = skybox[5];
                    directional.color = new Color(59 / 255f, 66 / 255f, 75 / 255f);
                    RenderSettings.fogColor = new Color(5 / 255f, 5 / 255f, 13 / 255f);
                }
            }
            else
            {
                // Other weather uses rain clip 1; it is started below only while a mission is
                // running.
                HelicopterInGame.GetComponent<AudioSource>().clip = rain[1];

                if (PlayerPrefs.GetInt("gameTime") == 0)
                {
                    // Day light-weather tree grey is 160/255.
                    trees.material.SetColor("_EmisColor", new Color(0.62745098039215686274509803921569f, 0.62745098039215686274509803921569f, 0.62745098039215686274509803921569f));
                    RenderSettings.ambientSkyColor = new Color(140 / 255f, 140 / 255f, 140 / 255f);
                    RenderSettings.skybox = skybox[2];
                    directional.color = new Color(142 / 255f, 149 / 255f, 145 / 255f);
                    RenderSettings.fogColor = new Color(125 / 255f, 142 / 255f, 158 / 255f);
                }
                else
                {
                    // Night light-weather tree grey is 95/255.
                    trees.material.SetColor("_EmisColor", new Color(0.37254901960784313725490196078431f, 0.37254901960784313725490196078431f, 0.37254901960784313725490196078431f));
                    RenderSettings.ambientSkyColor = new Color(94 / 255f, 94 / 255f, 94 / 255f);
                    RenderSettings.skybox = skybox[3];
                    directional.color = new Color(142 / 255f, 149 / 255f, 145 / 255f);
                    RenderSettings.fogColor = new Color(18 / 255f, 26 / 255f, 51 / 255f);
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("gameTime") == 0)
            {
                // Clear day tree grey is 210/255, with skybox 0.
                trees.material.SetColor("_EmisColor", new Color(0.82352941176470588235294117647059f, 0.82352941176470588235294117647059f, 0.82352941176470588235294117647059f));
                RenderSettings.ambientSkyColor = new Color(245 / 255f, 245 / 255f, 245 / 255f);
                RenderSettings.skybox = skybox[0];
                directional.color = new Color(233 / 255f, 233 / 255f, 233 / 255f);
                RenderSettings.fogColor = new Color(72 / 255f, 121 / 255f, 146 / 255f);
            }
            else
            {
                // Clear night tree grey is 110/255, with skybox 1.
                trees.material.SetColor("_EmisColor", new Color(0.43137254901960784313725490196078f, 0.43137254901960784313725490196078f, 0.43137254901960784313725490196078f));
                RenderSettings.ambientSkyColor = new Color(43 / 255f, 43 / 255f, 43 / 255f);
                RenderSettings.skybox = skybox[1];
                directional.color = new Color(212 / 255f, 229 / 255f, 245 / 255f);
                RenderSettings.fogColor = new Color(13 / 255f, 29 / 255f, 54 / 255f);
            }
        }
        // Materials follow the same gameTime preference, so lighting and textures always agree.
        ChangeTexDayaNight(PlayerPrefs.GetInt("gameTime"));
        cloudCreating.ChangeColor();
        // During a flight the helicopter's audio source plays the rain clip only when weather is
        // on and is stopped for clear weather.
        if (Ingame == true)
        {
            if (PlayerPrefs.GetInt("gameWeather") == 0)
            {
                HelicopterInGame.GetComponent<AudioSource>().Stop();
            }
            else
            {
                HelicopterInGame.GetComponent<AudioSource>().Play();
            }
        }
    }


    /// <summary>
    /// Index into Helipads used by GerateHelipad for the landing stage.
    /// </summary>
    public int helipadIdFinal;
    /// <summary>
    /// Index into the spawn-point array that GameStart hands to GenerateObjetivo.
    /// </summary>
    public int missionIdFinal;

    /// <summary>
    /// Opens the landing stage: the arrow now points at Helipads[helipadIdFinal], a helipad sign
    /// replaces objMissao0, and the distance slider is reset for the new target.
    /// </summary>
    public void GerateHelipad()
    {
        setaPointToMission.helipad = Helipads[helipadIdFinal];
        GameObject h = Instantiate(helipadSign, Helipads[helipadIdFinal].transform.position, Quaternion.identity) as GameObject;
        h.SetActive(true);
        // Helipad05 and Helipad07 get a detached sign with helipadFollowObjective, matching the
        // handling in GenerateObjetivo.
        if (Helipads[helipadIdFinal].name == "Helipad07" || Helipads[helipadIdFinal].name == "Helipad05")
        {
            objetivoespecial = Helipads[helipadIdFinal];
            h.transform.parent = null;
            h.AddComponent<helipadFollowObjective>();
        }
        objMissao0 = h;
        arrowInGameImg.gameObject.GetComponent<MeshRenderer>().material = arrowInGameMat[1];
        // Measured from the helicopter's position at this moment, so the slider starts empty and
        // fills on the way to the pad.
        distanceFinal = Vector3.Distance(HelicopterInGame.transform.position, Helipads[helipadIdFinal].transform.position);
        hudCanvasScript.distanceSlider.maxValue = distanceFinal;
        finalpointDist = h.transform.position;
        sendMessageToUser("Stage Clear! Land on the designated Helipad!");
    }
    private float contadorDisable = 10f;
    string auxBuyMission;
    //função para exibir mensagem para o jogador
    public void sendMessageToUser(string text)
    {
        // Plays sound effect 0, shows the text on the mission canvas and pauses through PelroVex
        // until OnlyDisableMisionCanvas resumes.
        thisaudio.clip = SoundEffects[0];
        thisaudio.Play();
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = text;
        // nextt is cleared first because GerateHelipad calls this method; with nextt left at 1,
        // disableNextTimeCanvas would open the helipad stage again and loop.
        nextt = 0;
        disableNextTimeCanvas();
        PelroVex.PauseGame();
    }
    //funçao que gera obejetivo geral das missoes, aonde é passado valores baseados nas missoes e gera o objetivo de acordo com a id da missao
    GameObject novoHelicopter;
    /// <summary>
    /// objetivo[missionIdFinal] must exist; txt is shown on the mission canvas with no delay once
    /// the objective is placed.
    /// </summary>
    public void GenerateObjetivo(GameObject obj, GameObject[] objetivo, GameObject signinst, int altura, int filho, string txt)
    {
        if (altura == 0)
        {
            objMissao0 = Instantiate(obj, objetivo[missionIdFinal].transform.position, Quaternion.identity) as GameObject;
        }
        else
        {
            // altura other than 0 keeps the point's x and z but floats the object at a random
            // height between 400 and 600.
            objMissao0 = Instantiate(obj, new Vector3(objetivo[missionIdFinal].transform.position.x, UnityEngine.Random.Range(400f, 600f), objetivo[missionIdFinal].transform.position.z),Quaternion.identity) as GameObject;
        }
        // Modes with checkWayMission (CoverGTA, DestroyCar) move the spawned object to the world
        // origin regardless of the chosen point.
        if (checkWayMission == true)
        {
            objMissao0.transform.position = new Vector3(0, 0, 0);
        }
        objMissao0.SetActive(true);
        // The direction arrow follows the objective itself until GerateHelipad switches it to a
        // helipad.
        setaPointToMission.helipad = objMissao0;
        objMissao1 = Instantiate(signinst, objMissao0.transform.position, Quaternion.identity) as GameObject;
        objMissao1.SetActive(true);
        // Parenting the sign makes it move with moving objectives such as the blimp.
        if (filho == 1)
        {
            objMissao1.transform.parent = objMissao0.transform;
        }
        if (objetivo[missionIdFinal].name == "Helipad07" || objetivo[missionIdFinal].name == "Helipad05")
        {
            objetivoespecial = objetivo[missionIdFinal];
            objMissao1.transform.parent = null;
            objMissao1.AddComponent<helipadFollowObjective>();
        }
        StartCoroutine(startCanvas(txt, 0));
        contadorDisable = 10f;// tempo de desabilitação da mensagem que foi mandada para o usuario, caso não seja clicada para fechar.

        nextt = 0;
        disableNextTimeCanvas();
        // The slider's full range is the starting distance from the helicopter to the objective;
        // SliderCalculateDistance fills it as that distance shrinks.
        distanceFinal = Vector3.Distance(HelicopterInGame.transform.position, objMissao0.transform.position);
        hudCanvasScript.distanceSlider.maxValue = distanceFinal;
        finalpointDist = objMissao0.transform.position;

    }
    /// <summary>
    /// True once a mission message has been shown; the one-argument startCanvas waits longer when
    /// it is set, and GameStart clears it.
    /// </summary>
    bool missionTxt;
    /// <summary>
    /// Shows txt on the mission canvas after delay seconds and pauses through PelroVex.
    /// </summary>
    IEnumerator startCanvas(string txt, float delay)
    {
        yield return new WaitForSeconds(delay);
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = txt;
        missionTxt = true;
        PelroVex.PauseGame();
    }
    /// <summary>
    /// Shows txt at once when no mission text has been shown yet, otherwise after 3.5 seconds, then
    /// pauses like the other overload.
    /// </summary>
    IEnumerator startCanvas(string txt)
    {
        if (missionTxt == false)
        {
            yield return new WaitForSeconds(0f);
        }
        else if (missionTxt == true)
        {
            yield return new WaitForSeconds(3.5f);
        }
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = txt;
        missionTxt = true;
        PelroVex.PauseGame();
    }
    /// <summary>
    /// Ignored after a failure; otherwise shows the success text, leaves play mode and schedules
    /// the return to the menu.
    /// </summary>
    public void CompleteMission()
    {
        if (isFailed)
        return;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "Congratulations, mission completed.";
        Ingame = false;
        contadorDisable = 10;
        // The guard makes progress unlock once per mission even if this runs again before
        // onButtonGameOver clears it.
        if (checkCompleteMission == false)
        {
            menuController.UnlockMission();
            checkCompleteMission = true;
        } 
        thisaudio.clip = SoundEffects[1];
        thisaudio.Play();
        // Sound effect 1 is the completion sound, played right before the 5-second wait.
        StartCoroutine(ReloadSceneWin());

    }
    /// <summary>
    /// Closes the mission message and resumes the game paused by sendMessageToUser or startCanvas,
    /// running the one-time calibration if the HUD asked for it.
    /// </summary>
    public void OnlyDisableMisionCanvas()
    {
        PelroVex.ResumeGame();
        if (hudCanvasScript.shouldCalibrate)
        {
            CalibrationManager.Calibrate();
            hudCanvasScript.shouldCalibrate = false;
        }
        contadorDisable = 10f;
        MissionCanvas.gameObject.SetActive(false);
       
        // GameObject.Find only returns active objects, so these panels are hidden only when they
        // are currently open.
        if (GameObject.Find("PanelCameras"))
        {
            GameObject.Find("PanelCameras").SetActive(false);
        }
       if (GameObject.Find("PanelOptions"))
        {
            GameObject.Find("PanelOptions").SetActive(false);
        }
    }
    /// <summary>
    /// Every message path ends here; when nextt is 1 the helipad stage is opened, otherwise only
    /// the canvas flag is set.
    /// </summary>
    void disableNextTimeCanvas()
    {
        if (nextt == 1)
        {
            GerateHelipad();
        }
        DisableCanvasUpdate = true;
    }
    /// <summary>
    /// Drops a parachute at the given object's position and moves on to the helipad stage.
    /// </summary>
    public void ParachuteComplete(GameObject obj)
    {
        contadorDisable = 10;
        GameObject h = Instantiate(parachute, obj.transform.position, Quaternion.identity) as GameObject;
        nextt = 1;
        disableNextTimeCanvas();
    }
    /// <summary>
    /// Closes the fire objective, hides the hose and the fire HUD controls, and opens the helipad
    /// stage.
    /// </summary>
    public void FireMissionComplete()
    {
        // pipeison is set before EnablePipe, so EnablePipe takes its switch-off branch and hides
        // the hose (if it was never spawned, newpipe is null there).
        pipeison = true;
        EnablePipe();
        contadorDisable = 10;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "the fire has been called off. Mission completed!";
        HudCanvasScript h = FindObjectOfType<HudCanvasScript>();
        // FindChild looks only at direct children of the HUD root by exact name.
        h.gameObject.transform.FindChild("BtnEject").gameObject.SetActive(false);
        h.gameObject.transform.FindChild("SliderFireToComplete").gameObject.SetActive(false);
        nextt = 1;
        disableNextTimeCanvas();
    }
    /// <summary>
    /// Completion handlers like this one set nextt to 1 so the player must then land on a helipad.
    /// </summary>
    public void FollowMissionComplete()
    {
        contadorDisable = 10f;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "The bandit has been stoped. Mission completed!";
        nextt = 1;
        disableNextTimeCanvas();
    }

    public void hardcoreComplete()
    {
        contadorDisable = 10;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "Nice! go back to the helipad.";
        nextt = 1;
        disableNextTimeCanvas();
    }
    /// <summary>
    /// Unlike the other handlers it updates the text without activating the mission canvas, so the
    /// text shows only if the canvas is already open.
    /// </summary>
    public void containerComplete()
    {
        contadorDisable = 10f;
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "Nice! go back to the helipad.";
        nextt = 1;
        disableNextTimeCanvas();
    }
    /// <summary>
    /// Each pack method stores its product key in auxBuyMission before CheckMissionPrice, which
    /// reads it, then shows the promotion canvas with that pack's image.
    /// </summary>
    public void BuyCoastGuardPack()
	{
		auxBuyMission = "coastguard";
        CheckMissionPrice ();
        // Image indices: 0 army, 1 coast guard, 2 transport, 3 TV news.
        buyMissionsBtn.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buyMissionsImg[1];
        PromotionCanvas.gameObject.SetActive (true);
	}
    public void BuyArmyPack()
    {
		auxBuyMission = "army";
        CheckMissionPrice ();
        buyMissionsBtn.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buyMissionsImg[0];
        PromotionCanvas.gameObject.SetActive (true);
    }
    public void BuyTransportPack()
    {
		auxBuyMission = "transport";
        CheckMissionPrice ();
        buyMissionsBtn.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buyMissionsImg[2];
        PromotionCanvas.gameObject.SetActive (true);

    }
    public void BuyTvNewsPack()
    {
		auxBuyMission = "tvnews";
        CheckMissionPrice ();
        buyMissionsBtn.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buyMissionsImg[3];
        PromotionCanvas.gameObject.SetActive (true);
    }
    /// <summary>
    /// Shows the price only when the product for auxBuyMission has not been bought, judged by a
    /// stored int of 0 under its id.
    /// </summary>
    public void CheckMissionPrice()
    {
        foreach (var item in Unibiller.AllPurchasableItems)
        {
            if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(auxBuyMission)).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(auxBuyMission)).Id) == 0)
            {
                txtPriceMission.text = InAppManager.GetPrice(auxBuyMission);
            }
        }
    }
    /// <summary>
    /// Starts the purchase for auxBuyMission when its product is in Unibiller's catalogue and its
    /// stored int is 0; the call repeats for each catalogue entry with that same id.
    /// </summary>
    public void BuyMissionInGame()
    {
        foreach (var item in Unibiller.AllPurchasableItems)
        {
            if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(auxBuyMission)).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(auxBuyMission)).Id) == 0)
            {
                InAppManager.StartPurchase(auxBuyMission);
            }
        }
    }

    /// <summary>
    /// Hides the mission canvas 2 seconds after it starts; the argument is not read.
    /// </summary>
    IEnumerator disableTimeCanvas(int nextt)
    {
        yield return new WaitForSeconds(2);
        MissionCanvas.gameObject.SetActive(false);
    }
    /// <summary>
    /// Seconds left for the President mission, counted down by TempoIE.
    /// </summary>
    float TempoVip;
    void VipEnableTimer()
    {
        // Distances under 2000 give a tenth as seconds, so 1500 gives 150 s; longer trips get 30
        // plus the distance over 26, so 2600 gives 130 s.
        TempoVip = Vector3.Distance(HelicopterInGame.transform.position, objMissao0.transform.position);
        if (TempoVip < 2000)
        {
            TempoVip /= 10f;
        }
        else
        {
            TempoVip = 30 + (TempoVip / 26);
        }
        // The timer text must be visible; ReviveMode2 checks it to decide whether to resume the
        // clock.
        hudCanvasScript.textVip.SetActive(true);
        StartCoroutine(TempoIE());
    }
    /// <summary>
    /// Each run waits 0.1 s, takes 0.1 off the clock and restarts itself while time remains, so the
    /// countdown follows game time, not real time. The chain stops once the mission is no longer
    /// being played (completed, left or failed) or time reaches zero; ReviveMode2 starts it again.
    /// </summary>
    IEnumerator TempoIE()
    {
        if (hudCanvasScript != null)
        {
            yield return new WaitForSeconds(0.1f);
            if (!Ingame || isFailed)
            {
                yield break;
            }
            TempoVip -= 0.1f;
            // One decimal is shown with the point replaced by a colon, so 12.3 seconds reads "Time
            // left: 12:3".
            hudCanvasScript.textVip.GetComponent<UnityEngine.UI.Text>().text = "Time left: " + TempoVip.ToString("F1").Replace('.', ':');
            // When the clock runs out the mission fails and the display is pinned at 0; the chain
            // ends because the time is no longer positive.
            if (TempoVip < 0)
            {
                MissionFailed();
                TempoVip = 0;
                hudCanvasScript.textVip.GetComponent<UnityEngine.UI.Text>().text = "Time left: " + TempoVip.ToString("F1").Replace('.', ':');
            }
            if (TempoVip > 0)
            {
                StartCoroutine(TempoIE());
            }
        }

    }

    /// <summary>
    /// Same helipad follow-up as the other objective handlers.
    /// </summary>
    public void BuildComplete()
    {
        contadorDisable = 10f;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "Nice! go back to the helipad.";
        nextt = 1;
        disableNextTimeCanvas();
    }

    public void TvNewsComplete()
    {
        contadorDisable = 10f;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "Nice job! go back to the helipad.";
        nextt = 1;
        disableNextTimeCanvas();
    }
    public void ArmyComplete()
    {
        contadorDisable = 10f;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "Nice job! go back to the helipad.";
        nextt = 1;
        disableNextTimeCanvas();
    }
    /// <summary>
    /// The one handler that sets nextt to 0, so no helipad stage follows the balloon.
    /// </summary>
    public void BaloonComplete()
    {
        contadorDisable = 10;
        MissionCanvas.gameObject.SetActive(true);
        MissionCanvas.GetComponentInChildren<UnityEngine.UI.Text>().text = "Nice! go back to the helipad.";
        nextt = 0;
        disableNextTimeCanvas();
    }

    /// <summary>
    /// Toggles the fire hose: the first call that turns it on spawns and attaches it, and later
    /// calls only show or hide that same instance.
    /// </summary>
    public void EnablePipe()
    {
        if (pipeison == false)
        {
            if (pipespawned == false)
            {
                // Spawned at the helicopter's x and z, using its local y for height, and with its
                // rotation.
                newpipe = Instantiate(FirePipe, new Vector3(HelicopterInGame.transform.position.x, HelicopterInGame.transform.localPosition.y, HelicopterInGame.transform.position.z), HelicopterInGame.transform.rotation) as GameObject;
                // The hose's Bone001 joint is connected to the helicopter's rigidbody so it hangs
                // from the aircraft physically.
                newpipe.transform.FindChild("Bone001").GetComponent<CharacterJoint>().connectedBody = HelicopterInGame.GetComponent<Rigidbody>();
                // Moved 20 units down along its own y axis before being parented, so it starts
                // below the helicopter.
                newpipe.transform.Translate(new Vector3(0, -20, 0), Space.Self);
                newpipe.transform.parent = HelicopterInGame.transform;
                newpipe.SetActive(true);
                pipespawned = true;
            }
            newpipe.SetActive(true);
            pipeison = true;
        }
        else if (pipeison == true)
        {
            // Switching off only hides the hose; it stays parented for the next switch-on.
            newpipe.SetActive(false);
            pipeison = false;
        }
    }
    #endregion
}

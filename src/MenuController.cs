/*
 * Runs the helicopter and mission selection menu and launches a flight from it. Start finds the
 * scene's MissionController, HelicopterMenuScript, MissionCreator and CloudCreating, shows the
 * last chosen helicopter on a display pivot, and restores the saved time, weather, fuel,
 * purchases, mission style and mission. Progress lives in PlayerPrefs under keys
 * "<helicopter>_<style>_<index>", twenty per style, where 0 is locked, 1 is open and 2 is
 * completed. Most methods read missionController.currentHelicopter and missionStyleId, so these
 * must be set before the mission list is refreshed. Gamestart checks ownership, lock state and
 * fuel, spends fuel, spawns a flying copy and hands control to MissionController.GameStart, while
 * Update slides the style and mission panels toward targets set by btnChooseMissionStyle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;



/// <summary>
/// Must sit on the menu canvas object: Start reads the CanvasScaler on this object, and Gamestart
/// turns off the Canvas on this same object.
/// </summary>
public class MenuController : MonoBehaviour 
{
    /// <summary>
    /// Looked up in Start. This menu writes currentHelicopter, currentMission, selectedMission and
    /// the helipad indices on it for the game to read.
    /// </summary>
    MissionController missionController;
    public GameObject shadowObject ;

    /// <summary>
    /// Each button's name is also the product key passed to InAppManager.GetProductBundleId, so
    /// renaming a button changes which purchase it checks.
    /// </summary>
    public GameObject[] btnBuyHelicopter;
    /// <summary>
    /// Index 0 marks a helicopter that is not owned and index 1 one that is owned.
    /// </summary>
    public Sprite[] imgBuyHelicopter;


    /// <summary>
    /// Style buy buttons use index 0 when the style is not owned and index 1 when it is.
    /// </summary>
    public Sprite[] imgBuyOwned;

    /// <summary>
    /// Same owned/not-owned pair as imgBuyOwned, used for the offer buttons.
    /// </summary>
    public Sprite[] imgBuyOwnedPromotion;

    [HideInInspector] public GameObject helicopterMenu;
    [HideInInspector] public GameObject helicopterPivot;

    [HideInInspector] public GameObject offersObj;
    [HideInInspector] public GameObject heliSecondChance;
    public GameObject offerFuel;
    /// <summary>
    /// The first space-separated word of each button name is used as the product key by
    /// CheckOfferts.
    /// </summary>
    public GameObject[] offersBtns;

    /// <summary>
    /// Both arrays line up with the style list in CheckMissionStyleBought, so index 0 is army and
    /// index 4 is tour; free has no entry.
    /// </summary>
    public GameObject[] buyMissionsImg;
    public Text[] buyMissionsTxt;

    public UnityEngine.UI.Text txtMission;
    public RectTransform scrollMissions;
    /// <summary>
    /// Chooses which panel btnChooseMissionStyle brings on screen next, and is flipped on every
    /// call.
    /// </summary>
    private bool scrollMissionSelected;

    //MISSION STYLE UI
    public GameObject btnStyleMission;
    /// <summary>
    /// Indexed by the style number picked in SelectMissionStyleMenu, from 0 for free to 5 for tour,
    /// so it needs six sprites.
    /// </summary>
    public Sprite[] MissionBtnImg;

    public Sprite[] missionShapeImgs;
    /// <summary>
    /// Needs twenty entries, one per mission slot, because SelectMissionStyleMenu indexes it from 0
    /// to 19.
    /// </summary>
    public GameObject[] missionShapeBtns;

    public Text btnPlayText;
    public GameObject btnPlay;
    /// <summary>
    /// Index 0 is the plain play icon for an owned helicopter and index 1 the buy icon shown with
    /// the price.
    /// </summary>
    public Sprite[] imgBtnPlay;
    /// <summary>
    /// Indexed directly by the fuel count 0 to 10, so it needs eleven sprites.
    /// </summary>
    public Sprite[] fuelImg;
    /// <summary>
    /// Indexed by the stored progress value (0, 1 or 2), so it needs at least three sprites.
    /// </summary>
    public Sprite[] checkMissionsImg;
    /// <summary>
    /// SelectMissionStyleMenu reads indices 0 to 3 and 5 to 9, so the array needs at least ten
    /// sprites.
    /// </summary>
    public Sprite[] styleMissionsImg;
    public GameObject[] styleMissionsBtn;

    /// <summary>
    /// Indices 0 to 4 follow the weather value, and index 5 is the icon for clear weather at night.
    /// </summary>
    public Sprite[] weatherImg;
    public Button btnWeather;
    /// <summary>
    /// Indexed by gameTime, which only takes the values 0 and 1.
    /// </summary>
    public Sprite[] timeImg;
    public Button btnTime;

    public Sprite[] fadeBtnsImg;
    public GameObject[] fadeBtns;

    public Button refuel;

    /// <summary>
    /// Needs twenty entries, because CheckHelicopterMissions writes indices 0 to 19.
    /// </summary>
    public Image[] missionsImage;
    /// <summary>
    /// Helicopter prefabs. A position in this array is saved as LastHelicopter, and lower-cased
    /// prefab names form progress keys and product ids.
    /// </summary>
    public GameObject[] TrueFlyHeli;

    public Text missionModeText;
    public Text missionStyleText;
    private int contadormode = 0;
    private int contadorstyle = 0;
    public int lastHelicopter;

    int contadorMission;
    int contadorHelicopter;
    /// <summary>
    /// Index of the selected mission, parsed from the toggle name "mission_&lt;n&gt;", and used by
    /// Gamestart to check the lock state.
    /// </summary>
    public int idMission;
    /// <summary>
    /// Result of splitting a style button name on '_'. Element [1] is the current style; it may
    /// come from serialized data before the first style is selected.
    /// </summary>
    public string[] missionStyleId;

    string helicopterNow;
    private MissionCreator missionCreator;
    /// <summary>
    /// Index into missionController.Helipads where the flying helicopter spawns. SelectMissionsMenu
    /// sets it from the mission's from_helipad.
    /// </summary>
    public int helipadId = 0;
    private bool checkClicked;
    private int auxCountMision;

    //SELECTED MISSION
    public GameObject sliderMissionStyle;
    public GameObject sliderMission;

    RectTransform rectBtnMission;
    RectTransform rectMission;
    Vector3 firstPositionMission;
    float posXFinalMission;
    /// <summary>
    /// Step per frame in local units. Start scales it by reference width over screen width.
    /// </summary>
    float speedMission;
    Vector3 deslocMission;
    bool moverMission;

    //MISSION STYLE
    RectTransform rectBtnMissionStyle;
    RectTransform rectMissionStyle;
    Vector3 firstPositionMissionStyle;
    float posXFinalMissionStyle;
    float speedMissionStyle;
    Vector3 deslocMissionStyle;
    bool moverMissionStyle;

    private CloudCreating cloudCreating;
    /// <summary>
    /// Copy of idMission kept for UnlockMission, which moves it forward by one after marking a
    /// mission completed.
    /// </summary>
    int idMissionAux;
    /// <summary>
    /// Five wrapped lines returned by TextCorrect for the description being written.
    /// </summary>
    string[] auxMissionText;
    public Text[] textMissions;
    /// <summary>
    /// Lower-cased prefab name of the helicopter spawned for flight.
    /// </summary>
    public string indiceHelicotper;
    /// <summary>
    /// Set by checkIconPlay: true when the shown helicopter is owned. Gamestart reads it and then
    /// clears it.
    /// </summary>
    bool checkOK;

    public GameObject HelicoptersButton;
    public GameObject CubehelToGetaudio;
    private AudioSource cubeaudioHelicopter;
    /// <summary>
    /// Index 0 is the normal rotor sound and index 1 is the sound for names that contain "ufo".
    /// </summary>
    public AudioClip[] helisound;

    /// <summary>
    /// imgFade marks the selected mission toggle, and imgTransparent clears the others.
    /// </summary>
    public Sprite imgFade;
    public Sprite imgTransparent;

    /// <summary>
    /// These objects change when premium is owned: the subscription button is greyed out, the
    /// refuel controls are hidden and the check mark is shown.
    /// </summary>
    public GameObject subObj;
    public GameObject btnRefuel;
    public GameObject imageFuelBg;
    public GameObject checkMarkSub;
    public GameObject btnOffers;

    void CheckifHasSub() {
		// On the Windows 10 and macOS platform families, the premium flag is written as owned
		// right before the check below, so on those builds the check always passes.
		if ((PublishSettingsController.publishingPlatform.platformFamily == 
			 PublishingPlatform.PlatformFamily.Windows10) ||
			(PublishSettingsController.publishingPlatform.platformFamily == 
			PublishingPlatform.PlatformFamily.AppleMacOSX)) {
			
			PlayerPrefs.SetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId("premium")).Id, 1 );
			
			Debug.Log("--------Havesub: " + PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId("premium")).Id));
		}

        // The PlayerPrefs key is the catalog item Id for the premium bundle, and the value 1 means
        // owned. The button turns black, stops taking raycasts and is disabled.
        if (PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId("premium")).Id) == 1) {
            subObj.GetComponent<Image>().color = new Color(0, 0, 0, 1);
            subObj.GetComponent<Image>().raycastTarget = false;
            subObj.GetComponent<Button>().enabled = false;
            btnRefuel.SetActive(false);
            imageFuelBg.SetActive(false);
            checkMarkSub.SetActive(true);
        }

        // The offers button is hidden on Premium and Underground platform types, whatever has been
        // bought.
        if (PublishSettingsController.publishingPlatform.platformType == PublishingPlatform.PlatformType.Premium || PublishSettingsController.publishingPlatform.platformType == PublishingPlatform.PlatformType.Underground) {
            btnOffers.SetActive(false);
        }
    }

    void Start() 
    {
        // The order matters. Later steps need the components found below, and GetLastHelicopter
        // needs helicopterPivot and missionController to be set first.
        CheckifHasSub();

        PelroVex.ResumeGame();

		AudioListener.pause = false;
		AudioListener.volume  =1.0f;

        // Each of these lookups expects exactly one such component in the scene. A missing one
        // leaves a null reference that later calls dereference.
        missionController = FindObjectOfType(typeof(MissionController)) as MissionController;

        HelicopterMenuScript helicopterMenuScript = FindObjectOfType(typeof(HelicopterMenuScript)) as HelicopterMenuScript;
        helicopterMenu = helicopterMenuScript.gameObject;
        helicopterPivot = helicopterMenuScript.cubeHelicopter;

        missionCreator = FindObjectOfType(typeof(MissionCreator)) as MissionCreator;
        cloudCreating = FindObjectOfType(typeof(CloudCreating)) as CloudCreating;

        // Runs before CheckFuel further down, so fuel refilled for elapsed time already shows in
        // the fuel icon.
        checkPush();

        // A missing key reads as 0, so the progress table is written only on the first run. After
        // that the flag keeps it from being reset.
        if (PlayerPrefs.GetInt("BuildMissions") == 0) {
            SetHelicopterMission();
            PlayerPrefs.SetInt("BuildMissions", 1);
        }

        GetLastHelicopter();

        contadorMission = 0;
        contadorHelicopter = 0;

        CanvasScaler canvasScaler = this.gameObject.GetComponent<CanvasScaler>();
        RectTransform floatCanvas = this.gameObject.GetComponent<RectTransform>();

        rectBtnMission = btnStyleMission.GetComponent<RectTransform>();
        rectMission = sliderMission.GetComponent<RectTransform>();
        firstPositionMission = rectMission.localPosition;
        posXFinalMission = rectMission.localPosition.x;

        // For example, a reference width of 1280 on a 1920-pixel screen gives 0.667, so each panel
        // moves 100 units per frame.
        float valorCanvasMission = canvasScaler.referenceResolution.x / Screen.width;
        speedMission = 150.0f * valorCanvasMission;

        rectBtnMissionStyle = btnStyleMission.GetComponent<RectTransform>();
        rectMissionStyle = sliderMissionStyle.GetComponent<RectTransform>();
        firstPositionMissionStyle = rectMissionStyle.localPosition;
        posXFinalMissionStyle = rectMissionStyle.localPosition.x;

        float valorCanvasMissionStyle = canvasScaler.referenceResolution.x / Screen.width;
        speedMissionStyle = 150.0f * valorCanvasMissionStyle;

        // Runs before any style has been chosen, so the mission it loads uses whatever
        // missionStyleId holds at this point.
        CheckLastMission();

        checkHelicoptersBought();
        CheckFuel();

        // Applies the saved day or night texture as soon as the menu opens.
        missionController.ChangeTexDayaNight(PlayerPrefs.GetInt("gameTime"));

        checkIconPlay();

        // The buy buttons are refreshed first. CheckLastStyleMission then reselects the saved
        // style, which rebuilds the mission list for the shown helicopter.
        CheckMissionStyleBought();
        CheckLastStyleMission();

        // OwnProducts runs 0.1 seconds after Start, not inside it.
        Invoke("atualizarOwnedProducts", 0.1f);

        // Also fetched inside ChangeMenuAudio, which GetLastHelicopter already called above.
        cubeaudioHelicopter = CubehelToGetaudio.GetComponent<AudioSource>();

    }

    public void atualizarOwnedProducts() {
        InAppManager.OwnProducts();
    }

    public void ChangeTime() {
        // Cycles the saved time between 0 and 1; any value of 2 or above wraps to 0.
        // ChangeWeather(false) then reapplies lighting and effects without changing the weather.
        int gameTime = PlayerPrefs.GetInt("gameTime");

        gameTime++;
        if (gameTime >= 2) {
            gameTime = 0;
        }



        PlayerPrefs.SetInt("gameTime", gameTime);
        btnTime.gameObject.GetComponent<Image>().sprite = timeImg[PlayerPrefs.GetInt("gameTime")];
        ChangeWeather(false);
    }

    public void ChangeWeather(bool change) {
        // Every object tagged Weather is destroyed first, so only the effect spawned below is
        // left.
        GameObject[] weatherObj = GameObject.FindGameObjectsWithTag("Weather");
        for (int i = 0; i < weatherObj.Length; ++i) {
            if (weatherObj[i] != null) {
                Destroy(weatherObj[i]);
            }
        }

        int gameWeather = PlayerPrefs.GetInt("gameWeather");
        if (change) {
            // Cycles the weather from 0 to 4. For example, 4 becomes 5 and wraps back to 0.
            // Passing false only reapplies the stored value.
            gameWeather++;
        }

        if (gameWeather >= 5) {
            gameWeather = 0;
        }

        PlayerPrefs.SetInt("gameWeather", gameWeather);
        // Clear weather shows icon 0 by day and icon 5 by night. Any other weather shows its own
        // icon, whatever the time.
        if (PlayerPrefs.GetInt("gameTime") == 0 && PlayerPrefs.GetInt("gameWeather") == 0) {
            btnWeather.gameObject.GetComponent<Image>().sprite = weatherImg[0];
        }
        else if (PlayerPrefs.GetInt("gameTime") == 1 && PlayerPrefs.GetInt("gameWeather") == 0) {
            btnWeather.gameObject.GetComponent<Image>().sprite = weatherImg[5];
        }
        else {
            btnWeather.gameObject.GetComponent<Image>().sprite = weatherImg[PlayerPrefs.GetInt("gameWeather")];
        }

        if (PlayerPrefs.GetInt("gameWeather") != 0) {
            // Weather n uses WeatherPrefab[n - 1], because 0 means clear with no prefab. The
            // effect spawns at the displayed helicopter's position.
            GameObject prefab = Instantiate(missionController.WeatherPrefab[PlayerPrefs.GetInt("gameWeather") - 1], missionController.currentHelicopter.transform.position, Quaternion.identity) as GameObject;
            // Heavy weather is picked from the spawned name, which keeps the prefab name plus a
            // "(Clone)" suffix. It uses rain clip 0 and skybox 4 by day or 5 by night, with darker
            // light.
            if (prefab.gameObject.name.ToLower().Contains("heavy")) {
                missionController.currentHelicopter.GetComponent<AudioSource>().clip = missionController.rain[0];

                if (PlayerPrefs.GetInt("gameTime") == 0) {
                    missionController.trees.material.SetColor("_EmisColor", new Color(120.0f / 255.0f, 120.0f / 255.0f, 120.0f / 255.0f, 255.0f / 255.0f));
                    RenderSettings.ambientSkyColor = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.skybox = missionController.skybox[4];
                    missionController.directional.color = new Color(80.0f / 255.0f, 80.0f / 255.0f, 72.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.fogColor = new Color(62.0f / 255.0f, 71.0f / 255.0f, 79.0f / 255.0f, 255.0f / 255.0f);
                }
                else {
                    missionController.trees.material.SetColor("_EmisColor", new Color(60.0f / 255.0f, 60.0f / 255.0f, 60.0f / 255.0f, 255.0f / 255.0f));
                    RenderSettings.ambientSkyColor = new Color(30.0f / 255.0f, 30.0f / 255.0f, 30.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.skybox = missionController.skybox[5];
                    missionController.directional.color = new Color(59.0f / 255.0f, 66.0f / 255.0f, 75.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.fogColor = new Color(5.0f / 255.0f, 5.0f / 255.0f, 13.0f / 255.0f, 255.0f / 255.0f);
                }
            }
            else {
                // Other weather uses rain clip 1 and skybox 2 by day or 3 by night.
                missionController.currentHelicopter.GetComponent<AudioSource>().clip = missionController.rain[1];
                if (PlayerPrefs.GetInt("gameTime") == 0) {
                    missionController.trees.material.SetColor("_EmisColor", new Color(160.0f / 255.0f, 160.0f / 255.0f, 160.0f / 255.0f, 255.0f / 255.0f));
                    RenderSettings.ambientSkyColor = new Color(140.0f / 255.0f, 140.0f / 255.0f, 140.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.skybox = missionController.skybox[2];
                    missionController.directional.color = new Color(142.0f / 255.0f, 149.0f / 255.0f, 145.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.fogColor = new Color(125.0f / 255.0f, 142.0f / 255.0f, 158.0f / 255.0f, 255.0f / 255.0f);
                }
                else {
                    missionController.trees.material.SetColor("_EmisColor", new Color(95.0f / 255.0f, 95.0f / 255.0f, 95.0f / 255.0f, 255.0f / 255.0f));
                    RenderSettings.ambientSkyColor = new Color(94.0f / 255.0f, 94.0f / 255.0f, 94.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.skybox = missionController.skybox[3];
                    missionController.directional.color = new Color(142.0f / 255.0f, 149.0f / 255.0f, 145.0f / 255.0f, 255.0f / 255.0f);
                    RenderSettings.fogColor = new Color(18.0f / 255.0f, 26.0f / 255.0f, 51.0f / 255.0f, 255.0f / 255.0f);
                }
            }
        }
        else {
            // Clear weather uses skybox 0 by day and skybox 1 by night.
            if (PlayerPrefs.GetInt("gameTime") == 0) {
                missionController.trees.material.SetColor("_EmisColor", new Color(210.0f / 255.0f, 210.0f / 255.0f, 210.0f / 255.0f, 255.0f / 255.0f));
                RenderSettings.ambientSkyColor = new Color(245.0f / 255.0f, 245.0f / 255.0f, 245.0f / 255.0f, 255.0f / 255.0f);
                RenderSettings.skybox = missionController.skybox[0];
                missionController.directional.color = new Color(233.0f / 255.0f, 233.0f / 255.0f, 233.0f / 255.0f, 255.0f / 255.0f);
                RenderSettings.fogColor = new Color(72.0f / 255.0f, 121.0f / 255.0f, 146.0f / 255.0f, 255.0f / 255.0f);
            }
            else {
                missionController.trees.material.SetColor("_EmisColor", new Color(110.0f / 255.0f, 110.0f / 255.0f, 110.0f / 255.0f, 255.0f / 255.0f));
                RenderSettings.ambientSkyColor = new Color(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 255.0f / 255.0f);
                RenderSettings.skybox = missionController.skybox[1];
                missionController.directional.color = new Color(212.0f / 255.0f, 229.0f / 255.0f, 245.0f / 255.0f, 255.0f / 255.0f);
                RenderSettings.fogColor = new Color(13.0f / 255.0f, 29.0f / 255.0f, 54.0f / 255.0f, 255.0f / 255.0f);
            }
        }

        // The rain clip set above plays on the helicopter only when the weather is not clear.
        if (PlayerPrefs.GetInt("gameWeather") == 0) {
            missionController.currentHelicopter.GetComponent<AudioSource>().Stop();
        }
        else {
            missionController.currentHelicopter.GetComponent<AudioSource>().Play();
        }

        missionController.ChangeTexDayaNight(PlayerPrefs.GetInt("gameTime"));

        // Clouds and the rain and snow followers are updated after the lighting. The followers are
        // optional, so each one is null-checked.
        cloudCreating.ChangeColor();
        heavyrainfollow hvf = FindObjectOfType(typeof(heavyrainfollow)) as heavyrainfollow;
        snowFollow sf = FindObjectOfType(typeof(snowFollow)) as snowFollow;

        if (hvf != null) {
            hvf.updateHelicopterForRain();
        }
        if (sf != null) {
            sf.updateHelicopterForRain();
        }
    }

    public void SelectHelicopter(Button sender2) {
        // The screen fades to black in 0.1 seconds and back over 0.3 seconds after a 0.2-second
        // delay. criar runs at 0.15 seconds, while the screen is dark.
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1.0f, 0.1f);
        iTween.CameraFadeTo(iTween.Hash("alpha", 0, "time", 0.3f, "delay", 0.2f));
        
        // Invoke cannot pass arguments, so the clicked button is kept in a field for criar.
        sender = sender2;
        Invoke("criar", 0.15f);
    }

    UnityEngine.UI.Button sender;

    public void criar() {
        // The old display helicopter is removed first. The match on button name ignores case, and
        // First throws if no prefab matches.
        killHelicopters();

        GameObject h2 = TrueFlyHeli.Where(h => h.name.ToLower() == sender.name.ToLower()).First();
        // The helipad position is replaced below, because the helicopter is parented to the pivot
        // and its local position reset to zero.
        missionController.currentHelicopter = Instantiate(h2, new Vector3(missionController.Helipads[helipadId].transform.position.x, missionController.Helipads[helipadId].transform.position.y + 0.2f, missionController.Helipads[helipadId].transform.position.z), Quaternion.identity) as GameObject;

        // Removes the "(Clone)" suffix, so "Bell(Clone)" becomes "Bell". Progress keys, product
        // ids and SetHelicopter all rely on the plain prefab name.
        string[] nameHeli = missionController.currentHelicopter.name.Split('(');
        missionController.currentHelicopter.name = nameHeli[0];

        missionController.currentHelicopter.tag = "HelicopterStatic";

        missionController.currentHelicopter.transform.parent = helicopterPivot.transform;

        missionController.currentHelicopter.transform.localPosition = Vector3.zero;
        missionController.currentHelicopter.transform.localRotation = Quaternion.identity;

        missionController.currentHelicopter.transform.Rotate(0, 180, 0);

        HelicopterMenuGenerator.ProcessHelicopter(missionController.currentHelicopter);

        // Order: refresh the mission checks, save LastHelicopter, then reselect the current style
        // so the twenty descriptions load for the new helicopter. changeMission and checkIconPlay
        // follow.
        CheckHelicopterMissions();

        SetHelicopter();

        // The current style is looked up by its button name "mission_<style>". That style has
        // already passed the ownership check, so this normally skips the purchase path.
        SelectMissionStyleMenu(GameObject.Find("mission_" + missionStyleId[1]).GetComponent<Button>());

        changeMission();

        checkIconPlay();

        ChangeMenuAudio();
    }

    void ChangeMenuAudio() {
        // A name containing "ufo" gets clip 1. A name containing "blimp" gets clip 0 at pitch
        // 0.85. All others get clip 0 at pitch 1. The clip is stopped after the change.
        cubeaudioHelicopter = CubehelToGetaudio.GetComponent<AudioSource>();
        if (missionController.currentHelicopter.name.ToLower().Contains("ufo")) {
            cubeaudioHelicopter.clip = helisound[1];
        }
        else {
            cubeaudioHelicopter.clip = helisound[0];
        }
        if (missionController.currentHelicopter.name.ToLower().Contains("blimp")) {
            cubeaudioHelicopter.clip = helisound[0];
            cubeaudioHelicopter.pitch = 0.85f;
        }
        else {
            cubeaudioHelicopter.pitch = 1.0f;
        }
        cubeaudioHelicopter.Stop();
    }

    public void checkHelicoptersBought() {
        // A helicopter counts as owned only when its item is in the catalog and its PlayerPrefs
        // flag is 1. Otherwise the button gets the not-owned sprite.
        for (int n = 0; n < btnBuyHelicopter.Length; n++) {
            bool hasItemHeli = false;

            foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
                if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(btnBuyHelicopter[n].name)).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(btnBuyHelicopter[n].name)).Id) == 1) {
                    btnBuyHelicopter[n].gameObject.GetComponent<Image>().sprite = imgBuyHelicopter[1];
                    hasItemHeli = true;
                }
            }
            if (!hasItemHeli) {
                btnBuyHelicopter[n].gameObject.GetComponent<Image>().sprite = imgBuyHelicopter[0];
            }
        }
    }

    public void checkIconPlay() {
        // When the current helicopter's product is not in the catalog, neither branch runs, and
        // checkOK and the button keep their earlier state.
        foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
            for (int i = 0; i < TrueFlyHeli.Length; i++) {
                if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(missionController.currentHelicopter.name.ToLower())).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(missionController.currentHelicopter.name.ToLower())).Id) == 1) {
                    btnPlay.gameObject.GetComponent<Image>().sprite = imgBtnPlay[0];
                    btnPlayText.text = string.Empty;
                    checkOK = true;
                }
                else if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(missionController.currentHelicopter.name.ToLower())).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(missionController.currentHelicopter.name.ToLower())).Id) == 0) {
                    btnPlay.gameObject.GetComponent<Image>().sprite = imgBtnPlay[1];
                    btnPlayText.text = InAppManager.GetPrice(missionController.currentHelicopter.name.ToLower());
                    checkOK = false;
                }
            }
        }
    }

    /// <summary>
    /// Runs each time this component is enabled: the banner is hidden and an interstitial is
    /// requested.
    /// </summary>
    public void OnEnable () 
    {
        Debug.Log("MenuController OnEnable() HideBanner");
        PelroVex.HideBanner();
        Debug.Log("MenuController OnEnable() ShowInterstitial");
        PelroVex.ShowInterstitial();
    }

    public void BuyFuel() {
        // The fuel offer panel opens only on the Standard platform type. On other types this does
        // nothing.
        if (PublishSettingsController.publishingPlatform.platformType == 
			PublishingPlatform.PlatformType.Standard) {
            offerFuel.gameObject.SetActive(true);
        }
    }

    public void CheckFuel() {
        // The premium, packall and premiumios flags count as a full tank of 10. A count outside 0
        // to 10 leaves the icon unchanged; for example, 12 changes nothing.
        int fuel = PelroVex.GetRewardCount();

        if (PlayerPrefs.GetInt(InAppManager.GetProductBundleId("premium")) == 1 || PlayerPrefs.GetInt(InAppManager.GetProductBundleId("packall")) == 1 || PlayerPrefs.GetInt(InAppManager.GetProductBundleId("premiumios")) == 1) {
            fuel = 10;
        }

        if (fuel >= 0 && fuel <= 10) {
            refuel.gameObject.GetComponent<Image>().sprite = fuelImg[fuel];

        }
    }

    public void SetHelicopterMission() {
        // Writes 6 styles × 20 missions for each helicopter, with only mission 0 open. This
        // replaces any saved progress, including completed missions.
        string[] nameMission = new string[] { "free", "army", "coastguard", "transport", "tvnews", "tour" };
        print("missionCreator.helicopteros: " + missionCreator);

        for (int i = 0; i < TrueFlyHeli.Length; ++i) {
            for (int j = 0; j < 6; ++j) {
                for (int k = 0; k < 20; ++k) {
                    if (k == 0) {
                        PlayerPrefs.SetInt("" + TrueFlyHeli[i].name.ToLower() + "_" + nameMission[j] + "_" + k, 1);
                    }
                    else {
                        PlayerPrefs.SetInt("" + TrueFlyHeli[i].name.ToLower() + "_" + nameMission[j] + "_" + k, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets all 120 keys of every helicopter to 1 (open). Missions marked completed (2) also go
    /// back to 1.
    /// </summary>
    public void SetAllMissionsUnlocked() {
        string[] nameMission = new string[] { "free", "army", "coastguard", "transport", "tvnews", "tour" };
        for (int i = 0; i < TrueFlyHeli.Length; ++i) {
            for (int j = 0; j < 6; ++j) {
                for (int k = 0; k < 20; ++k) {
                    if (k == 0) {
                        PlayerPrefs.SetInt("" + TrueFlyHeli[i].name.ToLower() + "_" + nameMission[j] + "_" + k, 1);
                    }
                    else {
                        PlayerPrefs.SetInt("" + TrueFlyHeli[i].name.ToLower() + "_" + nameMission[j] + "_" + k, 1);
                    }
                }
            }
        }
    }

    public void CheckHelicopterMissions() {

        for (int i = 0; i < 20; ++i) {
            // The stored progress value 0, 1 or 2 is used directly as the sprite index for each of
            // the twenty slots.
            missionsImage[i].gameObject.GetComponent<Image>().sprite = checkMissionsImg[PlayerPrefs.GetInt("" + missionController.currentHelicopter.name.ToLower() + "_" + missionStyleId[1].ToLower() + "_" + i)];

        }
    }

    public void SetHelicopter() {

        // Matching is exact and case-sensitive. If no prefab name matches, LastHelicopter keeps
        // its old value.
        for (int i = 0; i < TrueFlyHeli.Length; ++i) {
            helicopterNow = missionController.currentHelicopter.name;
            if (TrueFlyHeli[i].name == missionController.currentHelicopter.name) {
                PlayerPrefs.SetInt("LastHelicopter", i);
            }
        }
    }

    public void Gamestart() {
        // checkPush runs first, so fuel earned while away counts. "belli47" skips the ownership
        // check; any other unowned helicopter opens its purchase and stops here.
        checkPush();
        if (missionController.currentHelicopter.name != "belli47") {
            checkIconPlay();
            if (!checkOK) {
                string heli = missionController.currentHelicopter.name.ToLower();
                InAppManager.StartPurchase(heli);
                return;
            }
            else {
                checkOK = false;
            }
        }

        btnPlay.gameObject.GetComponent<Image>().sprite = imgBtnPlay[0];
        btnPlayText.text = string.Empty;

        // The empty branch lets army aircraft and the alien ufo skip the restriction below.
        if ((missionController.currentHelicopter.GetComponent<AircraftInfo>().aircraftCategory.ToString().ToLower() == "army")
            || (missionController.currentHelicopter.GetComponent<AircraftInfo>().aircraftName.ToString().ToLower() == "alien ufo")) {
        }
        else {
            // Army missions from index 6 up can only be played with an army helicopter or the alien ufo.
            if (missionController.currentMission == Missions.ARMY && idMission >= 6) {
                return;
            }
        }


        // Locked missions (0) return without any message.
        if (PlayerPrefs.GetInt("" + missionController.currentHelicopter.name.ToLower() + "_" + missionStyleId[1].ToLower() + "_" + idMission) == 0) {
            return;
        }

        // On other platform types the flight starts even with zero fuel.
        if (PelroVex.GetRewardCount() <= 0 && PublishSettingsController.publishingPlatform.platformType == PublishingPlatform.PlatformType.Standard) {
            BuyFuel();
            return;
        }

        // When infinite_fuel is set to 1, no fuel is spent.
        if (PlayerPrefs.GetInt("infinite_fuel") == 0) {
            PelroVex.AddRewardCount(-1);
        }
        CheckFuel();

        // Runs after the fuel is spent, so the notification delay uses the new count.
        setPush();

        GameObject[] weatherObj = GameObject.FindGameObjectsWithTag("Weather");
        for (int i = 0; i < weatherObj.Length; ++i) {
            if (weatherObj[i] != null) {
                Destroy(weatherObj[i]);
            }
        }

        // The flying copy is spawned from the matching prefab, 0.7 above the start helipad. Its
        // name keeps the "(Clone)" suffix that UnlockMission splits on.
        IEnumerable<GameObject> helicopters = TrueFlyHeli.Where(h => h.name.ToLower() == missionController.currentHelicopter.name.ToLower());
        GameObject h3 = helicopters.First();

        GameObject helicopterInGame = Instantiate(h3, new Vector3(missionController.Helipads[helipadId].transform.position.x, missionController.Helipads[helipadId].transform.position.y + 0.7f, missionController.Helipads[helipadId].transform.position.z), Quaternion.identity) as GameObject;
        indiceHelicotper = h3.name.ToLower();

        if (shadowObject != null) {
            shadowObject.gameObject.SetActive(true);
        }

        missionController.HelicopterInGame = helicopterInGame;
        killHelicopters();

        // The menu canvas is hidden before MissionController.GameStart takes over.
        GetComponent<Canvas>().gameObject.SetActive(false);

        missionController.GameStart();

        PelroVex.ShowBanner();
    }


    void DelayedParent() {
        // Puts the flying helicopter under the start helipad's transform.
        missionController.HelicopterInGame.transform.parent = missionController.Helipads[helipadId].transform;

    }

    /// <summary>
    /// Reads Resources path "Missions/&lt;heli&gt;/&lt;style&gt;/Mission_&lt;index&gt;"; for
    /// example ("Bell", "army", 3) gives "Missions/bell/army/Mission_3". Callers in this class use
    /// the result without a null check, so each file they ask for must exist.
    /// </summary>
    public static Mission loadMission(string nameHel, string missionStyle, int index) {
        Mission mission = new Mission();

        string str_index = index.ToString();
        string path = "Missions/" + nameHel.ToLower() + "/" + missionStyle + "/Mission_" + str_index;
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null) {
            Debug.LogError("arquivo " + path + " não encontrado");
            return null;
        }
        // The first six lines are key=value pairs in a fixed order. Every later line is a
        // position. Only the text after the first '=' on each line is kept.
        string[] parts = asset.text.Split('\n');
        int i = 0;

        mission.nameHel = parts[i++].Split('=')[1].ToLower();
        mission.missionType = parts[i++].Split('=')[1].ToLower();
        mission.missionNumber = parts[i++].Split('=')[1];
        mission.missionMode = parts[i++].Split('=')[1];
        mission.from_helipad = parts[i++].Split('=')[1];
        mission.to_helipad = parts[i++].Split('=')[1];

        mission.missionPosition = new string[(parts.Length - i) - 1];  //o -1 de้ por causa do última linha só ter um /n e ele estar contando mais 1 elemento pra formar o array

        for (int index1 = 0; index1 < mission.missionPosition.Length; ++index1) {
            mission.missionPosition[index1] = parts[i++].Split('=')[1];
        }

        return mission;
    }

    public void GetLastHelicopter() {
        // A missing LastHelicopter key reads as 0, so the first run shows the first prefab.
        GameObject[] helicopterobj = GameObject.FindGameObjectsWithTag("HelicopterStatic");
        for (int i = 0; i < helicopterobj.Length; ++i) {
            Destroy(helicopterobj[i]);
        }

        lastHelicopter = PlayerPrefs.GetInt("LastHelicopter");
        missionController.currentHelicopter = Instantiate(TrueFlyHeli[lastHelicopter], Vector3.zero, Quaternion.identity) as GameObject;

        string[] nameHeli = missionController.currentHelicopter.name.Split('(');
        missionController.currentHelicopter.name = nameHeli[0];

        missionController.currentHelicopter.tag = "HelicopterStatic";

        missionController.currentHelicopter.transform.parent = helicopterPivot.transform;

        missionController.currentHelicopter.transform.localPosition = Vector3.zero;
        missionController.currentHelicopter.transform.localRotation = Quaternion.identity;
        missionController.currentHelicopter.transform.Rotate(0, 180, 0);

        HelicopterMenuGenerator.ProcessHelicopter(missionController.currentHelicopter);

        // Both this step and ChangeTime add one, so a stored 0 ends as 0 (0 → 1 → 0). The call
        // refreshes the time icon, weather and lighting without changing the saved time.
        int gameTime = PlayerPrefs.GetInt("gameTime");

        gameTime++;
        if (gameTime >= 2) {
            gameTime = 0;
        }

        PlayerPrefs.SetInt("gameTime", gameTime);
        ChangeTime();

        SetHelicopter();

        ChangeMenuAudio();
    }
    public void killHelicopters() {
        // Removes every display copy. criar and GetLastHelicopter tag the helicopters they spawn
        // HelicopterStatic.
        GameObject[] helicopterobj = GameObject.FindGameObjectsWithTag("HelicopterStatic");
        for (int i = 0; i < helicopterobj.Length; ++i) {
            Destroy(helicopterobj[i]);
        }
    }



    // Mission Style

    public void SelectMissionStyleMenu(Button sender) {

        // Button names follow "mission_<style>", so [1] is the style; this array is also read
        // later as the current style by many methods, so a style that is not owned puts the old
        // one back.
        string[] lastStyleId = missionStyleId;
        missionStyleId = sender.name.Split('_');

        // Stays at -1 when the style is not owned. Otherwise it is 0 for free up to 5 for tour,
        // and indexes MissionBtnImg and missionShapeImgs.
        int management = -1;

        if (missionStyleId[1].ToLower() == "free") {
            missionController.currentMission = Missions.FREE;
            management = 0;
            PlayerPrefs.SetString("laststylemission", "mission_free");
        }
        else {

            // A paid style counts only when its item is in the catalog and its flag is 1. It is
            // then saved as laststylemission for the next launch.
            foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
                if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(missionStyleId[1].ToLower())).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(missionStyleId[1].ToLower())).Id) == 1) {
                    if (missionStyleId[1].ToLower() == "army") {
                        missionController.currentMission = Missions.ARMY;
                        management = 1;
                        PlayerPrefs.SetString("laststylemission", "mission_army");
                    }
                    else if (missionStyleId[1].ToLower() == "coastguard") {
                        missionController.currentMission = Missions.COASTGUARD;
                        management = 2;
                        PlayerPrefs.SetString("laststylemission", "mission_coastguard");
                    }
                    else if (missionStyleId[1].ToLower() == "transport") {
                        missionController.currentMission = Missions.TRANSPORT;
                        management = 3;
                        PlayerPrefs.SetString("laststylemission", "mission_transport");
                    }
                    else if (missionStyleId[1].ToLower() == "tvnews") {
                        missionController.currentMission = Missions.TVNEWS;
                        management = 4;
                        PlayerPrefs.SetString("laststylemission", "mission_tvnews");
                    }
                    else if (missionStyleId[1].ToLower() == "tour") {
                        missionController.currentMission = Missions.TOUR;
                        PlayerPrefs.SetString("laststylemission", "mission_tour");
                        management = 5;
                    }
                }
            }
        }

        // For a style that is not owned, its purchase starts, the buy buttons refresh and the
        // previous style comes back, so the mission list stays as it was.
        if (management == -1) {
            string styl = missionStyleId[1].ToLower();
            InAppManager.StartPurchase(styl);
            CheckMissionStyleBought();
            missionStyleId = lastStyleId;
            return;
        }

        // changeMission now uses the new style. Setting the flag to true makes
        // btnChooseMissionStyle slide the style panel out and the mission panel in.
        changeMission();
        scrollMissionSelected = true;
        btnChooseMissionStyle();

        CheckHelicopterMissions();

        btnStyleMission.gameObject.GetComponent<Image>().sprite = MissionBtnImg[management];

        // Each of the twenty missions loads its file to choose an icon by mode. Modes with no case
        // keep the slot's earlier sprite.
        for (int i = 0; i < 20; ++i) {
            string missionText = string.Empty;

            missionShapeBtns[i].gameObject.GetComponent<Image>().sprite = missionShapeImgs[management];
            Mission mission = loadMission(missionController.currentHelicopter.name.ToLower(), missionStyleId[1].ToLower(), i);

            missionText = MissionController.GetMissionDescription(mission.MissionModeEnum);

            switch (mission.MissionModeEnum) {
            case MissionModes.BombTransport:
            case MissionModes.TransportCargo:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[0];
                break;
            case MissionModes.FlyRisky:
            case MissionModes.CompleteTour:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[1];
                break;
            case MissionModes.TransportPresident:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[2];
                break;
            case MissionModes.TransportParachute:
            case MissionModes.TransportVIP:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[3];
                break;
            case MissionModes.DestroyBase:
            case MissionModes.DestroyBalloon:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[5];
                break;
            case MissionModes.InspectBoat:
            case MissionModes.FilmTornado:
            case MissionModes.FlyBlimp:
            case MissionModes.SearchObject:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[6];
                break;
            case MissionModes.CoverGTA:
            case MissionModes.DestroyCar:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[7];
                break;
            case MissionModes.RescueVictim:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[8];
                break;
            case MissionModes.ExtinguishFire:
                styleMissionsBtn[i].gameObject.GetComponent<Image>().sprite = styleMissionsImg[9];
                break;
            }

            // The five wrapped lines are joined with line breaks and different leading spaces.
            auxMissionText = TextCorrect(missionText);
            textMissions[i].text = "    " + auxMissionText[0] + "\n   " + auxMissionText[1] + "\n " + " " + auxMissionText[2] + "\n " + auxMissionText[3] + "\n" + auxMissionText[4];
        }
        // atualizar is called on every OptimizationUnityUI on this object after the texts change.
        OptimizationUnityUI[] optimizations = GetComponents<OptimizationUnityUI>();
        for (int j = 0; j < optimizations.Length; ++j) {
            optimizations[j].atualizar();
        }
    }

    /// <summary>
    /// Wraps a description into five lines of at most 11 letters. A single word longer than 11
    /// letters never fits, so the same word is retried forever and the method never returns; a
    /// text that needs more than five lines overruns the five-line array.
    /// </summary>
    public string[] TextCorrect(string txt) {

        string[] palavrasDivididas = txt.Split(' ');

        string[] linha = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

        int delimitadorCaractere = 0;
        int delimitadorLinha = 0;
        for (int i = 0; i < palavrasDivididas.Length; ++i) {
            // Spaces are not counted. For "Fly to the helipad": "Fly to the" uses 8 letters, then
            // "helipad" (7) is more than the 3 left, so it is retried on the next line. Each word
            // adds a leading space, so a line can be longer than 11 characters.
            if (palavrasDivididas[i].Length <= (11 - delimitadorCaractere)) {
                delimitadorCaractere += palavrasDivididas[i].Length;
                linha[delimitadorLinha] += (" " + palavrasDivididas[i]);
            }
            else {
                i--;
                delimitadorLinha++;
                delimitadorCaractere = 0;

            }
        }
        return linha;
    }


    public void CheckMissionStyleBought() {
        // Free is not in this list, because it never needs buying.
        string[] itemsbuy = new string[5] { "army", "coastguard", "transport", "tvnews", "tour" };

        for (int i = 0; i < itemsbuy.Length; ++i) {
            bool hasItemHeli = false;

            foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
                if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(itemsbuy[i])).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(itemsbuy[i])).Id) == 1) {
                    buyMissionsImg[i].gameObject.GetComponent<Image>().sprite = imgBuyOwned[1];
                    buyMissionsTxt[i].text = string.Empty;
                    hasItemHeli = true;
                }
            }
            if (!hasItemHeli) {
                buyMissionsImg[i].gameObject.GetComponent<Image>().sprite = imgBuyOwned[0];
                buyMissionsTxt[i].text = InAppManager.GetPrice(itemsbuy[i]);
            }
        }
    }

    public void CheckOfferts() {
        for (int i = 0; i < offersBtns.Length; i++) {
            // For example, a button named "packall offer" checks the product key "packall".
            string[] nameOffer = offersBtns[i].name.Split(' ');
            bool hasItemHeli = false;

            foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
                if (item.Id == Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(nameOffer[0])).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(nameOffer[0])).Id) == 1) {
                    offersBtns[i].gameObject.GetComponent<Image>().sprite = imgBuyOwnedPromotion[1];
                    hasItemHeli = true;
                }

            }
            if (!hasItemHeli) {
                offersBtns[i].gameObject.GetComponent<Image>().sprite = imgBuyOwnedPromotion[0];
            }
        }
    }

    public void SelectMissionsMenu(Toggle sender) {

        // Every toggle under the sender's parent, the sender included, is cleared first. Then only
        // the sender gets the fade sprite.
        Transform obj = sender.gameObject.transform.parent;
        Toggle[] tooglesNames = obj.GetComponentsInChildren<Toggle>();
        for (int n = 0; n < tooglesNames.Length; ++n) {
            Image img = (Image)tooglesNames[n].graphic;
            img.sprite = imgTransparent;
        }
        Image img2 = (Image)sender.graphic;
        img2.sprite = imgFade;

        // The toggle name "mission_7" gives idMission 7, saved as "lastmission" so
        // CheckLastMission can restore it.
        string[] missionIdString = sender.name.Split('_');
        idMission = int.Parse(missionIdString[1]);
        PlayerPrefs.SetString("lastmission", "mission_" + idMission);
        missionController.selectedMission = loadMission(missionController.currentHelicopter.name.ToLower(), missionStyleId[1].ToLower(), idMission);
        idMissionAux = idMission;

        for (int i = 0; i < missionController.Helipads.Length; ++i) {

            // Helipads are matched by substring, ignoring case. If several names match, the last
            // one wins. If none match, helipadId and helipadIdFinal keep their old values.
            if (missionController.Helipads[i].name.Trim().ToLower().IndexOf(missionController.selectedMission.from_helipad.ToString().Trim().ToLower()) >= 0) {
                helipadId = i;
            }
            if (missionController.Helipads[i].name.Trim().ToLower().IndexOf(missionController.selectedMission.to_helipad.ToString().Trim().ToLower()) >= 0) {
                missionController.helipadIdFinal = i;


            }

        }

        // The first position line must parse as an integer, or int.Parse throws.
        missionController.missionIdFinal = int.Parse(missionController.selectedMission.missionPosition[0]);
        missionController.missionLevel = missionController.selectedMission.MissionModeEnum;

        // Each parent is turned off and on in the same frame, which runs its OnDisable and
        // OnEnable handlers.
        for (int i = 0; i < missionShapeBtns.Length; ++i) {
            missionShapeBtns[i].gameObject.transform.parent.gameObject.SetActive(false);
            missionShapeBtns[i].gameObject.transform.parent.gameObject.SetActive(true);
        }
    }

    public void corrigirBugUi() {
    }

    public void bugUi() {
        // Same deactivate-and-reactivate pass as at the end of SelectMissionsMenu.
        for (int i = 0; i < missionShapeBtns.Length; ++i) {
            missionShapeBtns[i].gameObject.transform.parent.gameObject.SetActive(false);
            missionShapeBtns[i].gameObject.transform.parent.gameObject.SetActive(true);
        }
    }

    public void UnlockMission() {
        // The name must contain '(' and ')'. For "bell(clone)", heliname is ["bell", "clone)"] and
        // nametype[1] is empty, so the key is "bell_<style>_<idMissionAux>".
        string[] heliname = missionController.HelicopterInGame.name.ToLower().Split('(');
        string[] nametype = heliname[1].Split(')');

        // Only an open mission (1) becomes completed (2), so replaying a completed mission leaves
        // it at 2.
        if (PlayerPrefs.GetInt("" + heliname[0] + nametype[1] + "_" + missionStyleId[1].ToLower() + "_" + idMissionAux) == 1) {
            PlayerPrefs.SetInt("" + heliname[0] + nametype[1] + "_" + missionStyleId[1].ToLower() + "_" + idMissionAux, 2);
        }
        idMissionAux = idMissionAux + 1;

        // The next mission is opened (1) only while the new index is one of the 20 missions, and only
        // when it is still locked (0), so a completed mission (2) is never set back to 1.
        if (idMissionAux < 20 && PlayerPrefs.GetInt("" + heliname[0] + nametype[1] + "_" + missionStyleId[1].ToLower() + "_" + idMissionAux) == 0) {

            PlayerPrefs.SetInt("" + heliname[0] + nametype[1] + "_" + missionStyleId[1].ToLower() + "_" + idMissionAux, 1);
        }
    }


    public void changeMission() {
        int nextMission = 0;

        // Counts completed missions to find the first unfinished one, assuming they were finished
        // in order. For example, with missions 0 to 4 completed the menu selects 5.
        for (int i = 0; i < 20; ++i) {
            if (PlayerPrefs.GetInt("" + missionController.currentHelicopter.name.ToLower() + "_" + missionStyleId[1].ToLower() + "_" + i) == 2) {
                nextMission += 1;
            }
        }

        // When all twenty are completed the count is 20, which is capped to the last slot, 19.
        if (nextMission > 19) {
            nextMission = 19;
        }

        // GameObject.Find only finds active objects, so a toggle named "mission_<n>" must be
        // active in the scene.
        Toggle toggleNextMission = GameObject.Find("mission_" + (nextMission)).GetComponent<Toggle>();
        toggleNextMission.isOn = true;

        // Shifts 515 units per mission, counted from mission 1. Mission 0 gives +515 and mission 5
        // gives −2060.
        scrollMissions.anchoredPosition = new Vector2(-515 * (nextMission - 1), scrollMissions.anchoredPosition.y);

        SelectMissionsMenu(toggleNextMission);

        for (int i = 0; i < 20; ++i) {
            // The fade overlay appears only on locked missions (0). Open and completed missions
            // have it hidden.
            if (PlayerPrefs.GetInt("" + missionController.currentHelicopter.name.ToLower() + "_" + missionStyleId[1].ToLower() + "_" + i) == 0) {
                fadeBtns[i].gameObject.SetActive(true);
                fadeBtns[i].gameObject.GetComponent<Image>().sprite = fadeBtnsImg[1];
            }
            else {
                fadeBtns[i].gameObject.SetActive(false);
            }
        }
    }

    public void btnChooseMissionStyle() {
        if (scrollMissionSelected) {
            // The hidden panel's target is −(button width × 20); for example, a width of 100 gives
            // −2000. The other panel returns to its starting x, and Update moves both.
            float value = btnStyleMission.GetComponent<RectTransform>().rect.width * 20;
            posXFinalMissionStyle = -value;
            moverMissionStyle = true;

            posXFinalMission = firstPositionMission.x;
            moverMission = true;

            scrollMissionSelected = false;

        }
        else if (!scrollMissionSelected) {
            float value = btnStyleMission.GetComponent<RectTransform>().rect.width * 20;
            posXFinalMission = -value;
            moverMission = true;

            posXFinalMissionStyle = firstPositionMissionStyle.x;
            moverMissionStyle = true;

            scrollMissionSelected = true;
        }
    }

    void Update() {
        //MISSION DESLOC
        if (rectMission != null) {
            // Both panels were set in the same Start, so checking rectMission for null covers
            // both. Each frame moves a panel a fixed step, not a step per second.
            if (rectMission.localPosition.x != posXFinalMission && moverMission) {
                deslocMission = rectMission.localPosition;
                deslocMission.x = deslocMission.x < posXFinalMission ? deslocMission.x + speedMission : deslocMission.x > posXFinalMission ? deslocMission.x - speedMission : deslocMission.x;
                // When within two steps the panel snaps to the target. For example, at speed 100
                // from 0 to −2000 it reaches −1800 on frame 18 and snaps to −2000.
                deslocMission.x = Mathf.Abs(deslocMission.x - posXFinalMission) <= speedMission * 2.0f ? posXFinalMission : deslocMission.x;
                rectMission.localPosition = deslocMission;
                // Moving stops once the panel is exactly on the target. It restarts only when
                // btnChooseMissionStyle sets the flag again.
                moverMission = deslocMission.x == posXFinalMission ? false : true;
            }

            //MISSION STYLE DESLOC
            if (rectMissionStyle.localPosition.x != posXFinalMissionStyle && moverMissionStyle) {
                deslocMissionStyle = rectMissionStyle.localPosition;
                deslocMissionStyle.x = deslocMissionStyle.x < posXFinalMissionStyle ? deslocMissionStyle.x + speedMissionStyle : deslocMissionStyle.x > posXFinalMissionStyle ? deslocMissionStyle.x - speedMissionStyle : deslocMissionStyle.x;
                deslocMissionStyle.x = Mathf.Abs(deslocMissionStyle.x - posXFinalMissionStyle) <= speedMissionStyle * 2.0f ? posXFinalMissionStyle : deslocMissionStyle.x;
                rectMissionStyle.localPosition = deslocMissionStyle;
                moverMissionStyle = deslocMissionStyle.x == posXFinalMissionStyle ? false : true;
            }
        }
    }

    public void CheckLastStyleMission() {
        // With no saved style the free style is selected. A saved name must match an active
        // button, or GetComponent is called on null.
        if (PlayerPrefs.GetString("laststylemission") == string.Empty) {
            Button buttonStyle = GameObject.Find("mission_free").GetComponent<Button>();
            SelectMissionStyleMenu(buttonStyle);
        }
        else {
            Button buttonStyle = GameObject.Find(PlayerPrefs.GetString("laststylemission")).GetComponent<Button>();
            SelectMissionStyleMenu(buttonStyle);
        }
    }

    public void CheckLastMission() {
        // With no saved mission the menu selects "mission_1", not "mission_0".
        if (PlayerPrefs.GetString("lastmission") == string.Empty) {
            Toggle toggleMission = GameObject.Find("mission_1").GetComponent<Toggle>();
            toggleMission.isOn = true;
            SelectMissionsMenu(toggleMission);
        }
        else {
            Toggle toggleMission = GameObject.Find(PlayerPrefs.GetString("lastmission")).GetComponent<Toggle>();
            toggleMission.isOn = true;
            SelectMissionsMenu(toggleMission);
        }
    }

    public void promoWatchFuel() {
        // The rewarded ad is shown and the fuel panel closed right away, which also refreshes the
        // fuel icon.
        PelroVex.ShowRewarded();
        closeOfferFuel();
    }

    public void promoTotalRefuel() {
        // Starts the full-fuel purchase, then closes the offer panel.
        InAppManager.StartPurchase(InAppManager.IAP_FULL_FUEL);
        closeOfferFuel();
    }

    public void closeOfferFuel() {
        offerFuel.gameObject.SetActive(false);
        CheckFuel();
    }

    void setPush() {

        // A pending notification with id 1 is cancelled before it is scheduled again. The first
        // time, the flag is set instead.
        if (PlayerPrefs.GetInt("PUSHCHECK") == 1) {
            LocalNotification.CancelNotification(1);
        }
        else {
            PlayerPrefs.SetInt("PUSHCHECK", 1);
        }

        int fuel = PelroVex.GetRewardCount();

        // One hour per missing unit of fuel. For example, fuel 7 gives 3, a delay of 10800
        // seconds. Fuel 10 gives 0, so nothing is scheduled and PUSHTIME keeps its old value.
        int gas = 10 - fuel;

        PlayerPrefs.SetInt("PUSHGAS", gas);

        int timePush = PlayerPrefs.GetInt("PUSHGAS") * (60 * 60);

        if (timePush > 0) {
            LocalNotification.SendNotification(1, timePush, "Helicopter Flight Simulator", "Your fuel is complete! come back now to play Helicopter Flight Simulator.", new Color32(0xff, 0x44, 0x44, 255), true, false, true, "app_icon");

            // Stored as FILETIME ticks (UTC-based); checkPush reads the same format back.
            long lastChecked = System.DateTime.Now.ToFileTime();
            string lastCheckStr = lastChecked.ToString();

            PlayerPrefs.SetString("PUSHTIME", lastCheckStr);
        }
    }

    void checkPush() {
        if (PlayerPrefs.GetInt("PUSHCHECK") == 1) {

            string lastCheckStr = PlayerPrefs.GetString("PUSHTIME");
            long lastChecked = System.DateTime.Now.ToFileTime();
            // With no saved time, the current time is used, so the span is zero and a refill
            // happens only if PUSHGAS is 0.
            if (lastCheckStr == string.Empty) {
                lastCheckStr = lastChecked.ToString();
            }
            long lastFromPref = long.Parse(lastCheckStr);
            System.TimeSpan span = System.DateTime.FromFileTime(lastChecked) - System.DateTime.FromFileTime(lastFromPref);
            int timePuch = PlayerPrefs.GetInt("PUSHGAS");

            // For example, PUSHGAS 3 with the time saved 4 hours ago: 4 ≥ 3, so UpdateGas(10)
            // runs, the fuel icon updates and the flag is cleared until the next flight.
            if (span.TotalHours >= timePuch) {
                PlayerPrefs.SetInt("PUSHCHECK", 0);
                InAppManager.UpdateGas(10);
                CheckFuel();
            }
        }
    }

    public void buyCivil() {
        // Each pack purchase starts only while its ownership flag is 0. The same applies to the
        // buy methods below.
        if (PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_CIVIL)).Id) == 0) {
            InAppManager.StartPurchase(InAppManager.IAP_PACK_CIVIL);
        }
    }
    public void buyArmy() {
        if (PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_ARMY)).Id) == 0) {
            InAppManager.StartPurchase(InAppManager.IAP_PACK_ARMY);
        }
    }

    public void buySpecial() {
        if (PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_SPECIAL)).Id) == 0) {
            InAppManager.StartPurchase(InAppManager.IAP_PACK_SPECIAL);
        }
    }

    public void buyService() {
        if (PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_SERVICE)).Id) == 0) {
            InAppManager.StartPurchase(InAppManager.IAP_PACK_SERVICE);
        }
    }

    public void buyPremium() {
        if (PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId("premium")).Id) == 0) {
            InAppManager.StartPurchase("premium");
        }

        // Runs right after the purchase starts, so it shows the flag as it stands at that moment.
        CheckifHasSub();
    }

    public void checkPA() {
        InAppManager.CheckPremium();
    }

    public void showOffers() {
        offersObj.gameObject.SetActive(true);

        // Ownership is rechecked every time the offers panel opens.
        CheckOfferts();
    }

    public void closeOffers() {
        offersObj.gameObject.SetActive(false);
    }

    public void restoreGame() {
        InAppManager.RestoreAllPurchases();
    }

    public void buyAllGame() {
        // Owning packall also counts as a full tank in CheckFuel.
        InAppManager.StartPurchase("packall");
    }
}

/*
 * Runs the in-game HUD buttons and minimap for the helicopter held by missionController. Weapon
 * buttons spawn water, missile or laser prefabs at the helicopter or at its two missile pivots,
 * and the rope button shows or hides a child object. Auto-landing pulls the helicopter toward
 * objMissao0 on a repeating timer until it reports landed. Atualizarscalemap places the waypoint
 * and helicopter markers from world x/z positions at one of two zoom scales and stretches a line
 * between them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class HudCanvasScript : MonoBehaviour
{
    public GameObject particleWater;
    public GameObject missilObject;
    public GameObject laserObject;
    public MissionController missionController;
    public int contadorWeather;
    public GameObject PauseMenu;
    public GameObject mapwaypoint;
    public GameObject maphelicopter;
    public GameObject sliderFollow;
    public Slider distanceSlider;
    public GameObject objetivoSlider;
    public GameObject sliderTimeToComplete;
    public GameObject sliderFireToComplete;
    public GameObject sliderWaterCharge;
    public GameObject sliderParachute;
    public GameObject sliderBoatsSaved;
    public GameObject btnEnableWaterPipe;
    public GameObject btnMissil;
    public GameObject btnLaser;
    public GameObject btnEject;
    public GameObject btnShowRope;
    public Text altitudeText;
    public GameObject instruments;
    public GameObject verticalSpeedArrow;
    public Text heliVelocityTextKMH;
    public Text heliVelocityTextMPH;
    public GameObject altitudeSpeedArrow;
    public GameObject altsmallArrow;
    public GameObject map;
    public GameObject mapPoint;
    public GameObject textVip;
    public GameObject recScreen;

    // olhar! todos esses são os mesmos nomes no prefab aí na hierarchy, então mantenha esses nomes por favor caso modifique a UI
    public GameObject btnWaterpipe;               //btnEnableWaterPipe
    public Slider waterCharge;                    //sliderWaterCharge
    public GameObject btnEjectWater;              //btnEject

    public GameObject speedArrownew;
    public GameObject AngularInst;

    [HideInInspector]
    public pausescript Pausesc;

    /// <summary>
    /// Shared by ejectMissil and ejectLaser: even values pick MisselPivot01 and odd values pick
    /// MisselPivot02, so shots of either kind alternate sides.
    /// </summary>
    int intShoot;                               //contador q testa de qual dos pivos o missil sera instanciado

    public bool shouldCalibrate = true;

    /// <summary>
    /// Starts the HUD with empty water and fire sliders and zero ammo, so ejectWater only blinks
    /// the slider until ammo goes above zero.
    /// </summary>
    private void Start()
    {
        waterCharge.value = 0.0f;
        sliderFireToComplete.GetComponent<Slider>().value = 0.0f;
        missionController.ammo = 0;
    }

    float x;
    float y;
    public bool haveropeinthismode;

    public GameObject Manche;
    public RectTransform lineAtoB;

    public GameObject autoLandingBtn;
    /// <summary>
    /// A kinematic body keeps physics from fighting the position writes in Landing, and the zeroed
    /// Euler angles level the aircraft first. Landing then runs at once and every 0.05 s after
    /// that.
    /// </summary>
    public void AutoLanding()
    {
        missionController.HelicopterInGame.GetComponent<Rigidbody>().isKinematic = true;
        missionController.HelicopterInGame.transform.eulerAngles = Vector3.zero;

        InvokeRepeating("Landing", 0f, .05f);
    }

    void Landing()
    {
        if (MissionController.Ingame && missionController.HelicopterInGame != null) {
            // Each call moves 10 × deltaTime of the remaining gap. At 60 fps deltaTime is about
            // 0.0167, so each call covers about a sixth of the distance, slowing as the helicopter
            // nears the target.
            missionController.HelicopterInGame.transform.position = Vector3.Lerp(missionController.HelicopterInGame.transform.position, new Vector3(missionController.objMissao0.transform.position.x, missionController.objMissao0.transform.position.y, missionController.objMissao0.transform.position.z), 10f * Time.deltaTime);

            // The repeat stops once the controller reports landed, or at once if the mission is no
            // longer in game or the helicopter is gone.
            if (missionController.HelicopterInGame.GetComponent<ChopperController>().isLanded)
            {
                CancelInvoke("Landing");
            }
        } else {
            CancelInvoke("Landing");
        }
    }

    public void PauseEnable()
    {
        PelroVex.HideBanner();
        PauseMenu.SetActive(true);
    }

 
    public void Atualizarscalemap()
    {
        // An ampliCount of 0 selects the first scale pair and any other value the second; both
        // markers use the same world-to-map factors.
        Pausesc = FindObjectOfType<pausescript>();
        if (Pausesc.ampliCount == 0) {
            x = 0.36261258f;
            y = 0.37251136f;
        } else {
            x = 0.6527026f;
            y = 0.6705204f;
        }

        // same for every scale 
        mapwaypoint.GetComponent<RectTransform>().anchoredPosition = new Vector2(missionController.objMissao0.transform.position.x * x, missionController.objMissao0.transform.position.z * y);
        maphelicopter.GetComponent<RectTransform>().anchoredPosition = new Vector2(missionController.HelicopterInGame.transform.position.x * x, missionController.HelicopterInGame.transform.position.z * y);

        // Unity yaw turns clockwise seen from above while a UI z rotation turns counterclockwise,
        // so the yaw is negated to keep the marker's heading.
        maphelicopter.transform.rotation = Quaternion.Euler(0.0f, 0.0f, -missionController.HelicopterInGame.transform.eulerAngles.y);

        //position calc
        Vector2 diff = mapwaypoint.GetComponent<RectTransform>().anchoredPosition - maphelicopter.GetComponent<RectTransform>().anchoredPosition;
        // The line's length is the marker distance and its height is 35. With the pivot at the
        // left middle, placing the line on the helicopter marker makes it grow toward the
        // waypoint.
        lineAtoB.sizeDelta = new Vector2(diff.magnitude, 35f);
        lineAtoB.pivot = new Vector2(0, 0.5f);
        lineAtoB.position = maphelicopter.transform.position;

        // Atan2 gives the direction of diff from the x axis: for a diff of (30, 40), the line is
        // 50 long and rotated about 53.1 degrees.
        float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        lineAtoB.localRotation = Quaternion.Euler(0f, 0f, angle);
    }

    public void ejectWater()
    {
        // With ammo, the water effect spawns 8 units above the helicopter and keeps the prefab's
        // own rotation; with none, the slider blinks instead.
        if (missionController.ammo > 0)
        {
            var particle = Instantiate(particleWater, new Vector3(missionController.HelicopterInGame.transform.position.x, missionController.HelicopterInGame.transform.position.y + 8.0f,
                missionController.HelicopterInGame.transform.position.z), particleWater.transform.rotation) as GameObject;
        }
        else
        {
            StartCoroutine(OutofAmmo());
        }
    }

    /// <summary>
    /// Hides and shows the water slider twice, 0.15 s apart, as an out-of-ammo blink that ends
    /// visible.
    /// </summary>
    IEnumerator OutofAmmo()
    {
        waterCharge.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        waterCharge.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        waterCharge.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        waterCharge.gameObject.SetActive(true);

        StopCoroutine(OutofAmmo());
    }

    bool onetime;

    public void ejectRope(bool state)
    {
        GameObject helicopter = missionController.HelicopterInGame;
        helicopter.transform.FindChild("RopeHelicopterDone").gameObject.SetActive(state);

        // onetime is never cleared, so haveropeinthismode records only the first call's state;
        // later calls just show or hide the rope.
        if (!onetime)
        {
            if (state)
            {
                haveropeinthismode = true;
            }
            else
            {
                haveropeinthismode = false;
            }

            onetime = true;
        }
    }

    public void ejectMissil()
    {

        GameObject newMisselPivot;

        if (intShoot % 2 == 0)
        {
            newMisselPivot = missionController.HelicopterInGame.transform.FindChild("MisselPivot01").gameObject;
        }
        else
        {
            newMisselPivot = missionController.HelicopterInGame.transform.FindChild("MisselPivot02").gameObject;
        }

        var misselObjectClone = (GameObject)Instantiate(missilObject, newMisselPivot.transform.position, newMisselPivot.transform.rotation);
        // Adds 15 degrees about the clone's local z to the pivot's rotation.
        misselObjectClone.transform.localEulerAngles = new Vector3(misselObjectClone.transform.localEulerAngles.x, misselObjectClone.transform.localEulerAngles.y, misselObjectClone.transform.localEulerAngles.z + 15f);
        intShoot += 1;

    }

    public void WaterPipe()
    {
        missionController.EnablePipe();
    }

    /// <summary>
    /// Uses the same pivot alternation and 15-degree tilt as ejectMissil, but spawns laserObject
    /// instead.
    /// </summary>
    public void ejectLaser()
    {
        GameObject newMisselPivot;

        if (intShoot % 2 == 0)
        {
            newMisselPivot = missionController.HelicopterInGame.transform.FindChild("MisselPivot01").gameObject;
        }
        else
        {
            newMisselPivot = missionController.HelicopterInGame.transform.FindChild("MisselPivot02").gameObject;
        }

        var misselObjectClone = (GameObject)Instantiate(laserObject, newMisselPivot.transform.position, newMisselPivot.transform.rotation);
        misselObjectClone.transform.localEulerAngles = new Vector3(misselObjectClone.transform.localEulerAngles.x, misselObjectClone.transform.localEulerAngles.y, misselObjectClone.transform.localEulerAngles.z + 15f);
        intShoot += 1;
    }
}

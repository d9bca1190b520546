/*
 * Runs the engine panel: an RPM gauge driven by a start button, a starter switch, and two fuel
 * tanks that burn over time and can be balanced or dumped. init resets the gauges and starts two
 * timers, one polling for the Aircraft and its ChopperController and one burning fuel every 1.5 s.
 * Update animates the needle and its colours and applies transfers or dumps while their buttons
 * are held. Every fuel change goes through updateFuelQtde, which clamps the tanks and, when both
 * are empty, shuts the engine off until a restart lifts RPM to 140 again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDEngine : HUDScript
{
    public RectTransform barLeft, barRight;
    public RectTransform[] imgRPM;
    public RectTransform switchButton;
    public Image[] imgSwitchOn, imgSwitchOff;
    public Text[] labelPower;
    public AudioClip engineOffSound;
    public Image[] rpmVelocimetro;
    private Image[] imgRPMBackground;

    public RectTransform[] engineRPMComponent;
    public RectTransform[] switchComponent;

    public HorizontalLayoutGroup horizontalGroupRPM;
    public HorizontalLayoutGroup horizontalGroupSwitch;

    private bool onIsPressed, outIsPressed;
    /// <summary>
    /// Fuel in each tank as a percentage, clamped to 0..100 by updateFuelQtde.
    /// </summary>
    private float qtdeLeft = 100f, qtdeRight = 100f;
    /// <summary>
    /// A shared step size: fuel burnt per unit of motor input each tick, and fuel moved or dumped
    /// per frame while a button is held.
    /// </summary>
    private float speed = 0.1f;
    /// <summary>
    /// Position of the tank selector switch: left, right or centre.
    /// </summary>
    private int STATE_TO_LEFT = -1, STATE_TO_RIGHT = 1, STATE_TO_CENTER = 0, state;
    /// <summary>
    /// Needle value per engine in gauge degrees; 180 reads as 100 on the label.
    /// </summary>
    private float[] rpmEngines = new float[1];
    [HideInInspector]
    public bool[] engineOn = new bool[1];
    private bool[] starterStatus = new bool[1];
    /// <summary>
    /// Index of the engine whose start button was pressed. -1 means none, and turnOffEngineEternal
    /// resets it to -1.
    /// </summary>
    private int rpmIndice = -1;
    private Aircraft aircraft;
    private ChopperController chopperController;
    /// <summary>
    /// Lets turnOffEngineEternal act only once per empty-tank event. It is set again when an engine
    /// reaches 140.
    /// </summary>
    private bool canTurnOffForever = true;

    // Use this for initialization
    public override void init()
    {
        state = STATE_TO_CENTER;

        imgRPMBackground = new Image[imgRPM.Length];

        engineOn = new bool[1];

        for (int i = 0; i < imgRPM.Length; i++)
        {
            rpmEngines[i] = 180;
            imgRPM[i].transform.localEulerAngles = new Vector3(0, 0, -180);
            imgRPMBackground[i] = imgRPM[i].GetComponent<Image>();
            engineOn[i] = true;
            starterStatus[i] = true;
        }

        InvokeRepeating("findAircraft", 0.2f, 0.2f);
        InvokeRepeating("spendFuel", 1.5f, 1.5f);
    }

    private void spendFuel()
    {
        // The burn per tank is speed times motor input, so an input of 1 gives 0.1. A tank that
        // cannot cover the amount burns nothing, and the other tank then burns double.
        float amountSpend = speed * chopperController.motorInput;
        float left =  qtdeLeft >= amountSpend ? amountSpend : 0;
        float right = qtdeRight >= amountSpend ? amountSpend : 0;
        left = right == 0 ? amountSpend*2 : left;
        right = left == 0 ? amountSpend*2 : right;

        // A tank holding less than three times the burn (0.3 at an input of 1) burns nothing this
        // tick. For example, left 0.25 and right 50 give a left burn of 0 and a right burn of 0.1.
        left = Mathf.Abs(qtdeLeft - amountSpend) < amountSpend * 2 ? 0: left;
        right = Mathf.Abs(qtdeRight - amountSpend) < amountSpend * 2 ? 0 : right;

        qtdeLeft -= left;
        qtdeRight -= right;

        // Fuel imbalance feeds yaw. A full left tank with an empty right one gives 0.2 * 100 / 100
        // = 0.2, and equal tanks give 0.
        chopperController.yawFuelBalance = 0.2f * (qtdeLeft - qtdeRight) / 100;

        updateFuelQtde();
    }

    private void findAircraft()
    {
        aircraft = FindObjectOfType<Aircraft>();

        if (aircraft != null)
        {
            chopperController = aircraft.GetComponent<ChopperController>();
            // The engine count is fixed at one, so only the first RPM and switch components are
            // shown and the single-engine spacing applies.
            int numberOfEngines = 1;

            for (int i = 0; i < imgRPMBackground.Length; i++)
            {
                engineRPMComponent[i].gameObject.SetActive(i < numberOfEngines);
                switchComponent[i].gameObject.SetActive(i < numberOfEngines);
            }

            if (numberOfEngines == 2)
            {
                horizontalGroupRPM.spacing = 100;
                horizontalGroupSwitch.spacing = 100;
            }
            else
            {
                horizontalGroupRPM.spacing = 0;
                horizontalGroupSwitch.spacing = 15;
            }

            chopperController.EngineOffSound = engineOffSound;
            
            CancelInvoke("findAircraft");
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // While a start index is set and its starter switch is on, the starter is held and the
        // needle climbs 0.5 per frame. Reaching 140 marks the engine running and re-arms the
        // empty-tank shut-off.
        if (rpmIndice >= 0 && starterStatus[rpmIndice])
        {
            if (chopperController != null && starterStatus[rpmIndice])
            {
                chopperController.engineStarterPressed(true);
            }

            // A value above 180 is pulled back to 180, so the needle settles between 180 and
            // 180.5.
            rpmEngines[rpmIndice] = (rpmEngines[rpmIndice] > 180) ? 180 : rpmEngines[rpmIndice] + 0.5f;

            // The needle angle is -180 minus the value, so 0 points at -180 degrees and 180 at
            // -360.
            imgRPM[rpmIndice].transform.localEulerAngles = new Vector3(0, 0, -180 - rpmEngines[rpmIndice]);

            if(rpmEngines[rpmIndice] >= 140) {
                engineOn[rpmIndice] = true;
                chopperController.engineStatus(true);
                canTurnOffForever = true;
            }
        }
        else
        {
            // Otherwise the starter is released. A running engine idles down to 108 and a stopped
            // one falls to 0, both at 0.5 per frame.
            if (chopperController != null)
            {
                chopperController.engineStarterPressed(false);
            }
            for (int i = 0; i < engineOn.Length; i++)
            {
                if (engineOn[i])
                {
                    rpmEngines[i] = rpmEngines[i] > 108 ? rpmEngines[i] - 0.5f : rpmEngines[i];
                    imgRPM[i].transform.localEulerAngles = new Vector3(0, 0, -180 - rpmEngines[i]);
                }
                else
                {
                    rpmEngines[i] = rpmEngines[i] > 0 ? rpmEngines[i] - 0.5f : rpmEngines[i];
                    imgRPM[i].transform.localEulerAngles = new Vector3(0, 0, -180 - rpmEngines[i]);
                }
            }
        }

        for (int i = 0; i < imgRPM.Length; i++)
        {
            Color c1 = imgRPMBackground[i].color;
            // The colour bands are red at 160 and above, green at 120 and below, and orange in
            // between.
            if (rpmEngines[i] >= 160)
            {
                imgRPMBackground[i].color = Color.red;
                labelPower[i].color = Color.red;
            }
            if (rpmEngines[i] <= 120)
            {
                imgRPMBackground[i].color = Color.green;
                labelPower[i].color = Color.green;
            }
            if (rpmEngines[i] > 120 && rpmEngines[i] < 160)
            {
                imgRPMBackground[i].color = new Color(1f, 0.5f, 0);
                labelPower[i].color = new Color(1f, 0.5f, 0);
            }

            // The label shows the value as a percent of 180, so 108 gives 60 and 140 gives 77.
            labelPower[i].text = string.Empty + (int)(rpmEngines[i] * 100 / 180);
        }

        // Holding the transfer button moves speed per frame into the selected tank from the other
        // one, as long as the donor has fuel and the receiver stays below 100.
        if (onIsPressed)
        {
            if (state == STATE_TO_LEFT)
            {
                if (qtdeRight > 0 && qtdeLeft + speed < 100)
                {
                    qtdeLeft += speed;
                    qtdeRight -= speed;
                }
            }
            else if (state == STATE_TO_RIGHT)
            {
                if (qtdeLeft > 0 && qtdeRight + speed < 100)
                {
                    qtdeRight += speed;
                    qtdeLeft -= speed;
                }
            }
            else if (state == STATE_TO_CENTER)
            {
                // The centre position moves both tanks one step toward each other per frame, and
                // evens them once they are within two steps.
                bool even = Mathf.Abs(qtdeRight - qtdeLeft) < speed * 2;
                float right = even ? (qtdeRight + qtdeLeft) / 2 : qtdeRight + (qtdeRight < qtdeLeft ? speed : -speed);
                float left = even ? (qtdeRight + qtdeLeft) / 2 : qtdeLeft + (qtdeLeft < qtdeRight ? speed : -speed);

                qtdeRight = right;
                qtdeLeft = left;
            }

            updateFuelQtde();
        }

        // Holding the dump button drains the selected tank, or both tanks at centre, by speed per
        // frame, never below 0.
        if (outIsPressed)
        {
            if (state == STATE_TO_LEFT)
            {
                qtdeLeft = (qtdeLeft - speed) <= 0 ? 0 : qtdeLeft - speed;
            }
            else if (state == STATE_TO_RIGHT)
            {
                qtdeRight = (qtdeRight - speed) <= 0 ? 0 : qtdeRight - speed;
            }
            else if (state == STATE_TO_CENTER)
            {
                qtdeRight = (qtdeRight - speed) <= 0 ? 0 : qtdeRight - speed;
                qtdeLeft = (qtdeLeft - speed) <= 0 ? 0 : qtdeLeft - speed;
            }

            updateFuelQtde();
        }
    }
    
    /// <summary>
    /// Clamps both tanks to 0..100 and scales each bar horizontally to its fraction, so 50 gives
    /// half width. It triggers the permanent shut-off once both tanks read 0.
    /// </summary>
    private void updateFuelQtde() {

        qtdeLeft = qtdeLeft <= 0 ? 0 : qtdeLeft >= 100 ? 100 : qtdeLeft;
        qtdeRight = qtdeRight <= 0 ? 0 : qtdeRight >= 100 ? 100 : qtdeRight;

        barLeft.localScale = new Vector3((qtdeLeft) / 100, 1, 1);
        barRight.localScale = new Vector3((qtdeRight) / 100, 1, 1);

        if (qtdeLeft == 0 && qtdeRight == 0)
        {
            turnOffEngineEternal();
        }
    }

    /// <summary>
    /// Stops the engine, clears the pending start index and switches the starter off. The guard
    /// makes repeated calls do nothing while the tanks stay empty.
    /// </summary>
    private void turnOffEngineEternal()
    {
        if (canTurnOffForever)
        {
            rpmIndice = -1;
            canTurnOffForever = false;
            chopperController.engineStatus(false);
            setStarterStatus(false);
        }
    }

    public void onPressed(bool pressed)
    {
        onIsPressed = pressed;
    }

    public void outPressed(bool pressed)
    {
        outIsPressed = pressed;
    }

    public void enginePressed(int indice)
    {
        rpmIndice = indice;
    }

    /// <summary>
    /// Always acts on engine 0 and marks it not running, so RPM falls until a start button is used.
    /// Turning the starter on reinitialises the controller's sounds, and turning it off reports the
    /// engine off. The switch images, power label and RPM gauge are shown only while the starter is
    /// on.
    /// </summary>
    private void setStarterStatus(bool status)
    {
        int indice= 0;
        starterStatus[indice] = status;
        imgSwitchOn[indice].enabled = status;
        imgSwitchOff[indice].enabled = !status;
        engineOn[indice] = false;

        if (status) {
            chopperController.SoundsInit();
        } else {
            chopperController.engineStatus(false);
        }

        if ( indice>= 0) {
            labelPower[indice].enabled = status;
            rpmVelocimetro[indice].enabled = status;
        }
    }

    /// <summary>
    /// Toggles the starter at the given index, then setStarterStatus applies the new value to
    /// engine 0.
    /// </summary>
    public void starterPressed(int indice)
    {
        starterStatus[indice] = !starterStatus[indice];
        setStarterStatus(starterStatus[indice]);
    }

    /// <summary>
    /// From right the switch moves to centre, and from centre or left it moves to left. The knob
    /// turns 35 degrees for left, -35 for right and 0 for centre.
    /// </summary>
    public void switchLeft()
    {
        state = (state == STATE_TO_LEFT) ? STATE_TO_LEFT : (state == STATE_TO_CENTER) ? STATE_TO_LEFT : STATE_TO_CENTER;
        switchButton.localEulerAngles = new Vector3(0, 0, (state == STATE_TO_LEFT ? 35 : (state == STATE_TO_RIGHT) ? -35 : 0));
    }

    /// <summary>
    /// Mirrors switchLeft: from left it goes to centre, and from centre or right it goes to right.
    /// </summary>
    public void switchRight()
    {
        state = (state == STATE_TO_RIGHT) ? STATE_TO_RIGHT : (state == STATE_TO_CENTER) ? STATE_TO_RIGHT : STATE_TO_CENTER;
        switchButton.localEulerAngles = new Vector3(0, 0, (state == STATE_TO_LEFT ? 35 : (state == STATE_TO_RIGHT) ? -35 : 0));
    }

    /// <summary>
    /// Reports the engine off to the controller when engine 0's starter switch is off.
    /// </summary>
    private void calculateEngineSoundDivisor()
    {
        int amountStarter = 0;
        int amountEngineOn = 0;

        int indice = 0;

        amountStarter = starterStatus[indice] ? amountStarter + 1 : amountStarter;
        amountEngineOn = engineOn[indice] ? amountEngineOn + 1 : amountEngineOn;

        if(amountStarter == 0) {
            chopperController.engineStatus(false);
        }
    }
}

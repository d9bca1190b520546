using UnityEngine;

/// <summary>
/// The helicopter's flight. Throttle comes from the HUD throttle slider, roll and pitch from the
/// Aircraft inputs (or the on-screen Joystick while it is assigned and active), yaw from the
/// rudder input plus the trim, fuel and hurricane offsets. Lift along the helicopter's up grows
/// with throttle and rotor RPM: at full RPM it equals the weight at half throttle. It starts
/// landed, and stays put until lift beats weight; a contact while coming down lands it again.
/// </summary>
public class ChopperController : MonoBehaviour
{
    public bool isLanded = true;
    [HideInInspector]
    public float motorInput, yawInput, rollInput, pitchInput;
    [HideInInspector]
    public float yawRudderTrim, yawFuelBalance, yawHurricane;
    public float PropellerRPM;
    [HideInInspector]
    public float altitudeSpeed;
    public AudioClip EngineOffSound;
    public Joystick joystick;

    // Lift at full throttle and 100 RPM, in weights.
    public float liftFactor = 2f;
    // RPM gained or lost per second.
    public float rpmRate = 25f;
    // Angular acceleration per unit of input, radians per second squared.
    public float turnPower = 1.5f;

    private bool engineOn = true;
    private bool starterOn;
    private Rigidbody body;
    private Aircraft aircraft;
    private HUDThrottle throttle;
    private AudioSource offAudio;

    void Start()
    {
        body = GetComponent<Rigidbody>();
        aircraft = GetComponent<Aircraft>();
        SoundsInit();
    }

    void FixedUpdate()
    {
        if (body == null)
        {
            return;
        }
        readInputs();

        float dt = Time.deltaTime;
        if (engineOn || starterOn)
        {
            PropellerRPM = Mathf.Min(100f, PropellerRPM + rpmRate * dt);
        }
        else
        {
            PropellerRPM = Mathf.Max(0f, PropellerRPM - rpmRate * dt);
        }

        float weight = body.mass * -Physics.gravity.y;
        float lift = liftFactor * weight * motorInput * PropellerRPM / 100f;
        if (isLanded && lift > weight)
        {
            isLanded = false;
        }

        if (isLanded)
        {
            // The ground holds it: no sinking, no sliding, no tipping.
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
            if (body.useGravity)
            {
                body.AddForce(-Physics.gravity * body.mass);
            }
        }
        else
        {
            body.AddRelativeForce(Vector3.up * lift);
            body.AddForce(-body.velocity * body.mass * 0.5f);

            // The stick turns the body only as far as the rotor turns; signed pitch and roll pull
            // it back toward level, and the spin is damped.
            float rotor = PropellerRPM / 100f;
            float pitch = signedAngle(transform.localEulerAngles.x) * 0.01745f;
            float roll = signedAngle(transform.localEulerAngles.z) * 0.01745f;
            Vector3 torque = new Vector3(pitchInput * turnPower * rotor - pitch * 3f, yawInput * turnPower * rotor, -rollInput * turnPower * rotor - roll * 3f);
            body.AddRelativeTorque(torque * body.mass);
            body.AddTorque(-body.angularVelocity * body.mass * 2f);
        }
        altitudeSpeed = body.velocity.y;
    }

    void readInputs()
    {
        if (throttle == null)
        {
            throttle = FindObjectOfType<HUDThrottle>();
        }
        motorInput = (throttle != null && throttle.slider != null) ? throttle.slider.value : 0f;

        float rudder = 0f;
        if (aircraft != null)
        {
            rollInput = aircraft.inputAileron;
            pitchInput = aircraft.inputNose;
            rudder = aircraft.inputRudder;
        }
        if (joystick != null && joystick.gameObject.activeInHierarchy)
        {
            rollInput = joystick.direction.x;
            pitchInput = joystick.direction.y;
        }
        // HUDControl stores the rudder trim negated: taken back with its sign, right rudder turns right.
        yawInput = rudder - yawRudderTrim + yawFuelBalance + yawHurricane;
    }

    // Unity reads angles back in 0..360; this gives -180..180.
    float signedAngle(float angle)
    {
        return angle > 180f ? angle - 360f : angle;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Not climbing away: the contact sets it down, level on its heading.
        if (!isLanded && body != null && body.velocity.y < 0.5f)
        {
            isLanded = true;
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
            transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
            altitudeSpeed = 0f;
            // Set down (not crashed) on the goal helipad while the mission points there: the mission is done.
            MissionController mission = FindObjectOfType<MissionController>();
            if (MissionController.Ingame && collision.gameObject == mission.Helipads[mission.helipadIdFinal] && mission.finalpointDist == collision.transform.position
                && collision.relativeVelocity.magnitude <= GetComponent<ChopperHealth>().crashSpeed)
            {
                mission.CompleteMission();
            }
        }
    }

    /// <summary>
    /// Turns the engine on or off; turning a running engine off plays EngineOffSound and stops the
    /// engine sound. Called every frame by the HUD, so it only acts on a change.
    /// </summary>
    public void engineStatus(bool on)
    {
        if (!on && engineOn)
        {
            if (EngineOffSound != null)
            {
                if (offAudio == null)
                {
                    offAudio = gameObject.AddComponent<AudioSource>();
                }
                offAudio.clip = EngineOffSound;
                offAudio.loop = false;
                offAudio.Play();
            }
            // A sound manager left disabled never started: it has no sound to turn off.
            TGEnginesManager sounds = GetComponent<TGEnginesManager>();
            if (sounds != null && sounds.enabled)
            {
                sounds.turnEngineOff();
            }
        }
        engineOn = on;
    }

    public void StartEngine()
    {
        engineOn = true;
        SoundsInit();
    }

    // While the starter is held the rotor spins up even with the engine off.
    public void engineStarterPressed(bool pressed)
    {
        starterOn = pressed;
    }

    public void SoundsInit()
    {
        // The sound manager starts switched off on the helicopter: only the flying one runs it.
        TGEnginesManager sounds = GetComponent<TGEnginesManager>();
        if (sounds != null)
        {
            sounds.enabled = true;
            sounds.turnEngineOn();
        }
    }
}

/*
 * Moves an aircraft's visible control surfaces from input axes and HUD values each physics step,
 * and cuts the aircraft's animation clips out of a single imported take. Start collects the
 * rigidbodies and the Aircraft component, builds the clips, and schedules updateFirstRotations,
 * which records each surface's rest angles once and then cancels itself. FixedUpdate does not move
 * any surface until that capture has run. Each FixedUpdate also shifts a terrain object tagged
 * "Terreno" against the aircraft's horizontal motion and puts the aircraft back at x = 0, z = 0.
 * Spoilers are switched by the "/" key through a short delayed toggle, or set directly by
 * setSpoilerHud.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AirplaneController : MonoBehaviour
{
    /// <summary>
    /// While true, both spoiler axes rise by 0.01 per physics step and their limit grows toward 1.
    /// While false, they fall by 0.02 per step and the limit eases back to 0.8.
    /// </summary>
    public bool spoilersON;

    //Used for HUD input
    public float hudRudderAxis;
    /// <summary>
    /// Added to the raw "elevator" axis before smoothing, just as hudRudderAxis is added to
    /// "rudder", so the sum can go past 1.
    /// </summary>
    public float hudElevatorTrim;

    /// <summary>
    /// Filled in Start with the root body first, then every body from GetComponentsInChildren,
    /// which also searches the root object itself.
    /// </summary>
    ArrayList aircraftRigidybody;
    Aircraft planeControl;

    /// <summary>
    /// Entry i of each surface array is paired with entry i of the matching FirstRotation array, so
    /// the two must keep the same order.
    /// </summary>
    public GameObject[] aileronsLeft;
    public GameObject[] aileronsRight;
    public GameObject[] elevatorsLeft;
    public GameObject[] elevatorsRight;
    public GameObject[] rudders;
    public GameObject[] spoilersLeft;
    public GameObject[] spoilersRight;

    /// <summary>
    /// Parallel to animationTimes: entry i becomes a clip on layer i + 1, cut from the i-th
    /// 30-frame block of "Take 001" and played at speed animationTimes[i]. animationTimes must
    /// therefore be at least as long as this array.
    /// </summary>
    public string[] animationNames;
    public float[] animationTimes;

    /// <summary>
    /// Rest local Euler angles, filled by updateFirstRotations. A group stays null when its surface
    /// array is null or empty, and moveControlSurface then skips it.
    /// </summary>
    Vector3[] aileronsLeftFirstRotation;
    Vector3[] aileronsRightFirstRotation;
    Vector3[] elevatorsLeftFirstRotation;
    Vector3[] elevatorsRightFirstRotation;
    Vector3[] ruddersFirstRotation;
    Vector3[] spoilersLeftFirstRotation;
    Vector3[] spoilersRightFirstRotation;

    /// <summary>
    /// Local-space axes that Transform.Rotate turns each surface group about, by the deflection in
    /// degrees.
    /// </summary>
    public Vector3 aileronAxis;
    public Vector3 elevatorAxis;
    public Vector3 rudderAxis;
    public Vector3 spoilersAxis;

    /// <summary>
    /// Degrees of deflection at an axis value of 1. For example, an elevator axis of 0.5 with a
    /// value of 20 gives 10 degrees.
    /// </summary>
    public float surfaceMaxAngle;
    public float spoilerMaxAngle;

    /// <summary>
    /// Smoothed axis values that persist between physics steps, so each step moves only part of the
    /// way toward the new input.
    /// </summary>
    private float axisAileron;
    private float axisRudder;
    private float axisElevator;
    private float axisSpoilerLeft;
    private float axisSpoilerRight;
    /// <summary>
    /// Upper clamp for both spoiler axes. It moves by 0.1 per step toward 1 while spoilers are on
    /// and toward 0.8 while they are off; from 0, the first step sets it to 0.1 if on or 0.8 if
    /// off.
    /// </summary>
    private float maxSpoilerAmplitude;
    /// <summary>
    /// Looked up once in Start and null when no object has the tag, in which case FixedUpdate still
    /// pins the aircraft but moves no terrain.
    /// </summary>
    private GameObject terreno;
    

    // Use this for initialization
	void Start () {
        aircraftRigidybody = new ArrayList();
        aircraftRigidybody.Add(this.gameObject.GetComponent<Rigidbody>());
        Rigidbody[] rigbodies = this.gameObject.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < rigbodies.Length; i++)
        {
            aircraftRigidybody.Add(rigbodies[i]);
        }
        planeControl = this.gameObject.GetComponent<Aircraft>();

        // Needs an Animation component in a child that contains a "Take 001" state. Runs before
        // the timers are set, so the clips exist from the first frame.
        createAnimations();
        // The rest rotations are read on a timer, so nothing moves until they have been captured.
        InvokeRepeating("updateFirstRotations", 0.1f, 0.1f);
        InvokeRepeating("updatePhysics", 0.1f, 0.1f);
        terreno = GameObject.FindGameObjectWithTag("Terreno");
	}

    /// <summary>
    /// Copies frames keyInit to keyFinal of "Take 001" into a new state with the given name and no
    /// added loop frame. The state is set to zero weight on the given layer, enabled, and then
    /// stopped, so it stays at rest until something plays it.
    /// </summary>
    private void createClip(Animation anim, string name, int keyInit, int keyFinal, float speed, int layer, WrapMode mode)
    {
        anim.AddClip(anim["Take 001"].clip, name, keyInit, keyFinal, false);
        anim[name].wrapMode = mode;
        anim[name].weight = 0;
        anim[name].layer = layer;
        anim[name].blendMode = AnimationBlendMode.Blend;
        anim[name].enabled = true;
        anim[name].speed = speed;
        anim.Stop(name);
    }

    /// <summary>
    /// Example with names {"Flaps", "Gear"}: Loop takes frames 0 to 2, Flaps frames 3 to 29 on
    /// layer 1, and Gear frames 30 to 59 on layer 2.
    /// </summary>
    private void createAnimations()
    {
        Animation animation = this.gameObject.GetComponentInChildren<Animation>();
        // The full take plays at zero weight on layer 0, so its own poses add nothing to the
        // blend.
        animation["Take 001"].weight = 0;
        animation["Take 001"].blendMode = AnimationBlendMode.Blend;
        animation["Take 001"].layer = 0;
        animation.Play("Take 001");
        createClip(animation, "Loop", 0, 2, 1.0f, 0, WrapMode.Loop);
        animation["Loop"].wrapMode = WrapMode.Loop;
        // Loop is switched to Additive with a large weight after createClip set it up as Blend.
        animation["Loop"].blendMode = AnimationBlendMode.Additive;
        animation["Loop"].weight = 1000;
        animation.Play("Loop");
        int last = 3;
        for (int i = 0; i < animationNames.Length; i++)
        {
            createClip(animation, animationNames[i], last, (30 * (i + 1)) - 1, animationTimes[i],i+1,WrapMode.Once);
            last = 30 * (i + 1);
        }
    }

    private void criarAnim()
    {
       
    }

    /// <summary>
    /// For each of the four named clips, sets speed to -0.01 and restarts it. One second later,
    /// updateTimes puts them back at time 0 with speed 1. All four names must exist as clips,
    /// because the indexer is used directly.
    /// </summary>
    private void rewindAllAnim()
    {
        Animation animation = this.gameObject.GetComponentInChildren<Animation>();
        animation["Flaps"].normalizedTime = 1;
        animation["Flaps"].speed = -0.01f;
        animation.Stop("Flaps");
        animation.Play("Flaps");
        animation["Gear"].normalizedTime = 1;
        animation["Gear"].speed = -0.01f;
        animation.Stop("Gear");
        animation.Play("Gear");
        animation["Reverse"].normalizedTime = 1;
        animation["Reverse"].speed = -0.01f;
        animation.Stop("Reverse");
        animation.Play("Reverse");
        animation["Wing"].normalizedTime = 1;
        animation["Wing"].speed = -0.01f;
        animation.Stop("Wing");
        animation.Play("Wing");
        Debug.Log("Returned");
        Invoke("updateTimes", 1.0f);
    }

    private void updateTimes()
    {
        Animation animation = this.gameObject.GetComponentInChildren<Animation>();
        animation["Flaps"].normalizedTime = 0.0f;
        animation["Gear"].normalizedTime = 0.0f;
        animation["Reverse"].normalizedTime = 0.0f;
        animation["Wing"].normalizedTime = 0.0f;
        animation["Flaps"].speed = 1;
        animation["Gear"].speed = 1;
        animation["Reverse"].speed = 1;
        animation["Wing"].speed =  1;
    }

	void updatePhysics () {
	}

    void Update()
    {
        // Key presses last one rendered frame, so they are read here rather than in FixedUpdate.
        if (Input.GetKeyDown("/"))
        {
            // Cancelling first means several presses within 0.1 s queue only one toggle. For
            // example, two quick presses flip the spoilers once, not twice.
            CancelInvoke("setSpoilerOn");
            Invoke("setSpoilerOn", 0.1f);
        }
    }

    void FixedUpdate()
    {
        if (terreno != null)
        {
            // Subtracts the aircraft's x and z from the terrain, and the next line zeroes them on
            // the aircraft. An aircraft at (5, y, -2) with terrain at (100, 0, 50) ends with
            // terrain at (95, 0, 52) and the aircraft at (0, y, 0).
            terreno.transform.position = new Vector3(terreno.transform.position.x - gameObject.transform.position.x, terreno.transform.position.y, terreno.transform.position.z - gameObject.transform.position.z);
        }
        gameObject.transform.position = new Vector3(0f, gameObject.transform.position.y, 0f);
        // Waits for updateFirstRotations to capture the surfaces' rest rotations.
        if (!IsInvoking("updateFirstRotations"))
        {
            // Mathf.Lerp clamps t to 1. With a 0.02 s fixed step, t is 0.1 here, so each step
            // covers 10% of the remaining gap; the aileron line uses 0.6.
            axisElevator = Mathf.Lerp(axisElevator, Input.GetAxis("elevator") + hudElevatorTrim, Time.deltaTime * 5);
            axisAileron = Mathf.Lerp(axisAileron, Input.GetAxis("aileron"), Time.deltaTime * 30);
            axisRudder = Mathf.Lerp(axisRudder, Input.GetAxis("rudder") + hudRudderAxis, Time.deltaTime * 5);
            // Left ailerons get the negated deflection, so the two sides deflect in opposite
            // directions.
            moveControlSurface(aileronsLeft, aileronsLeftFirstRotation, aileronAxis, -axisAileron * surfaceMaxAngle);
            moveControlSurface(aileronsRight, aileronsRightFirstRotation, aileronAxis, axisAileron * surfaceMaxAngle);
            moveControlSurface(elevatorsLeft, elevatorsLeftFirstRotation, elevatorAxis, axisElevator * surfaceMaxAngle);
            moveControlSurface(elevatorsRight, elevatorsRightFirstRotation, elevatorAxis, axisElevator * surfaceMaxAngle);
            moveControlSurface(rudders, ruddersFirstRotation, rudderAxis, axisRudder * surfaceMaxAngle);
            axisSpoilerLeft = (spoilersON) ? axisSpoilerLeft + 0.01f : axisSpoilerLeft - 0.02f;
            axisSpoilerRight = (spoilersON) ? axisSpoilerRight + 0.01f : axisSpoilerRight - 0.02f;
            // At 80% or more aileron input, the spoiler on the side the axis points to gains an
            // extra 0.05 per step. A negative axis raises the left spoiler and a positive axis
            // raises the right one.
            if (Mathf.Abs(axisAileron) >= 0.8f)
            {
                axisSpoilerLeft = (axisAileron < 0.0f) ? axisSpoilerLeft + 0.05f : axisSpoilerLeft;
                axisSpoilerRight = (axisAileron > 0.0f) ? axisSpoilerRight + 0.05f : axisSpoilerRight;
            }
            
            // On: adds 0.1 while below 1, otherwise sets 1. Off: subtracts 0.1 while above 0.8,
            // otherwise sets 0.8.
            maxSpoilerAmplitude = (spoilersON) ? (maxSpoilerAmplitude < 1.0f) ? maxSpoilerAmplitude+0.1f : 1:
                (maxSpoilerAmplitude > 0.8) ? maxSpoilerAmplitude-0.1f: 0.8f;
            // Clamps each spoiler axis to the range 0 to maxSpoilerAmplitude. For example, 0.85
            // against a limit of 0.8 gives 0.8, which is 32 degrees when spoilerMaxAngle is 40.
            axisSpoilerLeft = (axisSpoilerLeft >= maxSpoilerAmplitude)? maxSpoilerAmplitude : (axisSpoilerLeft <= 0.0f) ? 0.0f : axisSpoilerLeft;
            axisSpoilerRight = (axisSpoilerRight >= maxSpoilerAmplitude) ? maxSpoilerAmplitude : (axisSpoilerRight <= 0.0f) ? 0.0f : axisSpoilerRight;
            
            
            moveControlSurface(spoilersLeft, spoilersLeftFirstRotation, spoilersAxis, axisSpoilerLeft * spoilerMaxAngle);
            moveControlSurface(spoilersRight, spoilersRightFirstRotation, spoilersAxis, axisSpoilerRight * spoilerMaxAngle);
        }
    }

    /// <summary>
    /// Takes effect on the next physics step. A setSpoilerOn call still pending from the key will
    /// flip the value again afterward.
    /// </summary>
    public void setSpoilerHud(bool status)
    {
        spoilersON = status;
    }

    private void setSpoilerOn()
    {
        if (spoilersON)
        {
            spoilersON = false;
        }
        else if(!spoilersON)
        {
            spoilersON = true;
        }
    }

    /// <summary>
    /// Resets each surface to its recorded rest angles before rotating it, so deflection is
    /// measured from rest and does not build up between steps. Returns without doing anything if
    /// either array is null or empty. firstRotation must be at least as long as surface.
    /// </summary>
    void moveControlSurface(GameObject[] surface, Vector3[] firstRotation, Vector3 axis, float deflection)
    {
        if ((surface == null) || (firstRotation == null))
            return;
        if (surface.Length == 0 || firstRotation.Length == 0)
            return;
        for (int i = 0; i < surface.Length; i++)
        {
            surface[i].transform.localEulerAngles = firstRotation[i];
            surface[i].transform.Rotate(axis, deflection);
        }
    }

    void initVetor(GameObject[] surface,Vector3[] fisrt)
    {
        if ((surface != null) && surface.Length > 0)
        {
            fisrt = new Vector3[surface.Length];
            for (int i = 0; i < surface.Length; i++)
            {
                fisrt[i] = surface[i].transform.localEulerAngles;
            }
        }
    }


    /// <summary>
    /// Cancelling at the start turns the repeating invoke into a single call, and that stopped
    /// invoke is what lets FixedUpdate start moving the surfaces.
    /// </summary>
    void updateFirstRotations()
    {
        // Every surface group is captured in this one call, with or without ailerons.
        CancelInvoke("updateFirstRotations");
        if( (aileronsLeft != null) && aileronsLeft.Length > 0)
        {
            // A new array sized to the current group, read from each surface's local Euler angles
            // at the time of the call.
            aileronsLeftFirstRotation = new Vector3[aileronsLeft.Length];
            for (int i = 0; i < aileronsLeft.Length; i++)
            {
                aileronsLeftFirstRotation[i] = aileronsLeft[i].transform.localEulerAngles;

            }
        }
        if ((aileronsRight != null) && aileronsRight.Length > 0)
        {
            aileronsRightFirstRotation = new Vector3[aileronsRight.Length];
            for (int i = 0; i < aileronsRight.Length; i++)
            {
                aileronsRightFirstRotation[i] = aileronsRight[i].transform.localEulerAngles;
            }
        }
        if ((elevatorsLeft != null) && elevatorsLeft.Length > 0)
        {
            elevatorsLeftFirstRotation = new Vector3[elevatorsLeft.Length];
            for (int i = 0; i < elevatorsLeft.Length; i++)
            {
                elevatorsLeftFirstRotation[i] = elevatorsLeft[i].transform.localEulerAngles;
            }
        }
        if ((elevatorsRight != null) && elevatorsRight.Length > 0)
        {
            elevatorsRightFirstRotation = new Vector3[elevatorsRight.Length];
            for (int i = 0; i < elevatorsRight.Length; i++)
            {
                elevatorsRightFirstRotation[i] = elevatorsRight[i].transform.localEulerAngles;
            }
        }
        if ((rudders != null) && rudders.Length > 0)
        {
            ruddersFirstRotation = new Vector3[rudders.Length];
            for (int i = 0; i < rudders.Length; i++)
            {
                ruddersFirstRotation[i] = rudders[i].transform.localEulerAngles;
            }
        }
        if ((spoilersLeft != null) && spoilersLeft.Length > 0)
        {
            spoilersLeftFirstRotation = new Vector3[spoilersLeft.Length];
            for (int i = 0; i < spoilersLeft.Length; i++)
            {
                spoilersLeftFirstRotation[i] = spoilersLeft[i].transform.localEulerAngles;
            }
        }
        if ((spoilersRight != null) && spoilersRight.Length > 0)
        {
            spoilersRightFirstRotation = new Vector3[spoilersRight.Length];
            for (int i = 0; i < spoilersRight.Length; i++)
            {
                spoilersRightFirstRotation[i] = spoilersRight[i].transform.localEulerAngles;
            }
        }
    }
}

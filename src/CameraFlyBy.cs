/*
 * Runs an orbiting fly-by view around the aircraft. While enabled, it narrows the field of view to
 * 20 and, every 5 seconds, jumps to one of five preset local positions and rotations. Each frame
 * it turns about world up around the aircraft at that preset's speed and nudges its Euler angles
 * by a drift offset. The drift offset is stepped back and forth through a list of 30 entries every
 * 3 to 5 seconds. disable restores the field of view and cancels both timers.
 */
using UnityEngine;
using System.Collections;

public class CameraFlyBy : AircraftCamera
{
    Vector3 newPosition = Vector3.zero;
    Transform oldParent;
    /// <summary>
    /// lstPositions, lstRotations and lstSpeeds are parallel, and indice picks one entry from all
    /// three.
    /// </summary>
    Vector3[] lstPositions = new Vector3[5];
    Vector3[] lstRotations = new Vector3[5];
    int[] lstSpeeds = new int[5];
    /// <summary>
    /// The current preset. disable sets it to -1, and Update treats any negative value as 0.
    /// </summary>
    int indice;
    float oldFieldOfView;
    bool isEnable;
    public GameObject aircraft;
    public float speed = 1.0f;
    /// <summary>
    /// 30 drift vectors: 15 random ones followed by their negatives in the same order.
    /// </summary>
    ArrayList lstMovimentos;
    float sp = 0.01f;
    int indiceMovimento;
    Vector3 firstPosition;
    Vector3 firstRotation;
    Camera cam;
    /// <summary>
    /// Direction of travel through lstMovimentos. It flips at each end of the list.
    /// </summary>
    bool subindoIndice = true;
    // Use this for initialization
    public override void init()
    {
        this.oldParent = this.transform.parent;

        // Doubles every preset offset, so preset 1 sits at (-42, 26, -32).
        float multi = 2.0f;
        lstPositions[0] = new Vector3(1 * multi, 2 * multi, 15 * multi);
        lstPositions[1] = new Vector3(-21 * multi, 13 * multi, -16 * multi);
        lstPositions[2] = new Vector3(-25 * multi, 11 * multi, -7 * multi);
        lstPositions[3] = new Vector3(-30 * multi, 6 * multi, 2 * multi);
        lstPositions[4] = new Vector3(-10 * multi, 4 * multi, 22 * multi);


        lstRotations[0] = new Vector3(5, 194, 0);
        lstRotations[1] = new Vector3(23, 49, 0);
        lstRotations[2] = new Vector3(20, 68, 1);
        lstRotations[3] = new Vector3(10, 88, 0);
        lstRotations[4] = new Vector3(7, 150, 0);


        // Degrees per second for RotateAround. Update negates them, so -5 turns at +5 and preset 0
        // does not orbit.
        lstSpeeds[0] = 0;
        lstSpeeds[1] = 1;
        lstSpeeds[2] = -5;
        lstSpeeds[3] = 1;
        lstSpeeds[4] = -2;
        indice = 0;
        firstPosition = this.gameObject.transform.localPosition;
        firstRotation = this.gameObject.transform.localEulerAngles;

        lstMovimentos = new ArrayList();
        for (int i = 0; i < 15; i++)
        {
            Vector3 move = Vector3.zero;
            // Integer Random.Range excludes its upper bound, giving -30 to 29, so each component
            // lies between -0.15 and 0.145.
            move.x = (Random.Range(-30, 30) / 200.0f);
            move.y = (Random.Range(-30, 30) / 200.0f);
            move.z = (Random.Range(-30, 30) / 200.0f);
            lstMovimentos.Add(move);
        }

        for (int i = 0; i < 15; i++)
        {
            Vector3 move = (Vector3)lstMovimentos[i];
            move.x = move.x * -1.0f;
            move.y = move.y * -1.0f;
            move.z = move.z * -1.0f;
            lstMovimentos.Add(move);
        }

        findCamera();
        // Takes the aircraft from the ChopperController when one exists; otherwise the inspector
        // value is kept.
        ChopperController chopper = FindObjectOfType<ChopperController>();
        if (chopper != null)
        {
            aircraft = chopper.gameObject;
        }
    }

    private void findCamera()
    {
        // cam stays null when no GameCamera exists, and enable then cannot read the field of view.
        GameCamera camGame = FindObjectOfType<GameCamera>();
        if (camGame != null)
        {
            cam = camGame.GetComponent<Camera>();
        }
    }

    private void Update()
    {
        if (isEnable)
        {
            speed = lstSpeeds[(indice <= 0) ? 0 : indice];
            // The pivot is the aircraft's localPosition, which RotateAround treats as a world
            // point.
            this.transform.RotateAround(aircraft.transform.localPosition, Vector3.up, -speed * Time.deltaTime);
            Vector3 move = (Vector3)lstMovimentos[indiceMovimento];
            // The drift is added once per frame without deltaTime, so its rate follows the frame
            // rate. A move.x of 0.1 adds 0.001 degrees per frame.
            this.gameObject.transform.localEulerAngles = new Vector3(this.gameObject.transform.localEulerAngles.x + (sp * move.x),
                                                             this.gameObject.transform.localEulerAngles.y + (sp * move.y),
                                                             this.gameObject.transform.localEulerAngles.z + (sp * move.z)
                                                             );

        }
    }
    
    /// <summary>
    /// Moves the drift index one step in the current direction, then reschedules itself. At index
    /// 29 going up, it flips and stays at 29, and the next call goes to 28. At 0 going down, it
    /// flips and stays at 0.
    /// </summary>
    private void reRandom()
    {
        if (subindoIndice)
        {
            subindoIndice = (indiceMovimento + 1 >= lstMovimentos.Count) ? false : subindoIndice;
            indiceMovimento = (indiceMovimento + 1 >= lstMovimentos.Count) ? indiceMovimento : indiceMovimento + 1;

        }
        else
        {
            subindoIndice = (indiceMovimento - 1 < 0) ? true : subindoIndice;
            indiceMovimento = (indiceMovimento - 1 < 0) ? 0 : indiceMovimento - 1;
        }

        // Integer Random.Range(3, 6) yields 3, 4 or 5 seconds.
        float time = Random.Range(3, 6);
        Invoke("reRandom", time);
    }

    /// <summary>
    /// Draws up to 10 times for a preset different from the current one, and keeps the old preset
    /// if all 10 draws match it. After disable, indice is -1, so the first draw always differs.
    /// </summary>
    private void updatePosition()
    {
        int last = indice;
        for (int i = 0; i < 10; i++)
        {
            if (last == indice)
            {
                indice = Random.Range(0, lstPositions.Length);
                if (indice != last)
                {
                    break;
                }
            }
        }
        this.gameObject.transform.localPosition = lstPositions[indice];
        this.gameObject.transform.localEulerAngles = lstRotations[indice];

    }

    public override void enable()
    {
        if (cam == null)
        {
            findCamera();
        }
        // The field of view is saved before narrowing. disable restores it only when it is above
        // 10, so a disable before any enable leaves the camera as it is.
        oldFieldOfView = cam.fieldOfView;
        cam.fieldOfView = 20;
        isEnable = true;
        float time = Random.Range(3, 6);
        Invoke("reRandom", time);
        // First runs after 0.1 s, then every 5 s.
        InvokeRepeating("updatePosition", 0.1f, 5.0f);
    }

    public override void disable()
    {
        if (oldFieldOfView > 10)
        {
            if (cam == null)
            {
                findCamera();
            }
            cam.fieldOfView = oldFieldOfView;
        }
        indice = -1;
        isEnable = false;
        CancelInvoke("reRandom");
        CancelInvoke("updatePosition");
    }
}

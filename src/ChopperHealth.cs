using UnityEngine;

/// <summary>
/// The crash: a hard contact during a mission wrecks the helicopter and fails the mission.
/// MissionController.ReviveMode2 undoes it (shows model, enables the controller, clears the flags).
/// </summary>
public class ChopperHealth : MonoBehaviour
{
    public GameObject model;
    public AudioSource thisaudio;
    [HideInInspector]
    public AudioClip aux;
    [HideInInspector]
    public bool audioisplaying;
    [HideInInspector]
    public bool isDestroying;
    [HideInInspector]
    public bool chopperDestroied;
    [HideInInspector]
    public bool restartingNow;
    // Contacts faster than this (units per second) wreck the helicopter.
    public float crashSpeed = 10f;
    private MissionController missionController;

    void Start()
    {
        missionController = FindObjectOfType<MissionController>();
        if (thisaudio == null)
        {
            thisaudio = GetComponent<AudioSource>();
        }
        if (model == null)
        {
            Transform m = transform.Find("Model");
            if (m != null)
            {
                model = m.gameObject;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!MissionController.Ingame || missionController == null || missionController.isFailed || isDestroying)
        {
            return;
        }
        if (collision.relativeVelocity.magnitude <= crashSpeed)
        {
            return;
        }
        isDestroying = true;
        chopperDestroied = true;
        restartingNow = true;
        // The sound is noted so that the revive can play it again.
        if (thisaudio != null)
        {
            audioisplaying = thisaudio.isPlaying;
            aux = thisaudio.clip;
            thisaudio.Stop();
        }
        if (model != null)
        {
            model.SetActive(false);
        }
        ChopperController chopper = GetComponent<ChopperController>();
        if (chopper != null)
        {
            chopper.enabled = false;
        }
        missionController.MissionFailed();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fire target: the fire and the burning blimp (dirigivel2). Each water drop that reaches it spends
/// one unit of water and fills the fire bar by one; a full bar puts the fire out, once.
/// </summary>
public class FireCheck : MonoBehaviour {
    bool extinguished;

    private MissionController missionController;
    private HudCanvasScript hudCanvasScript;

    void Start () {
        missionController = FindObjectOfType<MissionController>();
        hudCanvasScript = FindObjectOfType<HudCanvasScript>();
    }

    // The drop's collider is solid: the fire's trigger takes it as a trigger, the blimp's body as a
    // collision.
    void OnTriggerEnter(Collider other)
    {
        Water(other.gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        Water(collision.gameObject);
    }

    void Water(GameObject drop)
    {
        if (drop.name == "particleWater(Clone)" && !extinguished)
        {
            missionController.ammo -= 1;
            hudCanvasScript.waterCharge.value = missionController.ammo;
            Slider bar = hudCanvasScript.sliderFireToComplete.GetComponent<Slider>();
            bar.gameObject.SetActive(true);
            bar.value += 1;
            // The drop is spent on the fire.
            Destroy(drop);
            if (bar.value >= bar.maxValue)
            {
                extinguished = true;
                missionController.FireMissionComplete();
            }
        }
    }
}

/*
 * Offers the transport pack through BuyTransportPack whenever the helicopter enters this trigger,
 * and hides MissionController's PromotionCanvas when it leaves; the controller is found at Start.
 */
using UnityEngine;

public class CheckBuyTransportPack : MonoBehaviour {


    MissionController missionController;

    void Start()
    {
        missionController = FindObjectOfType(typeof(MissionController)) as MissionController;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            missionController.BuyTransportPack();
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            missionController.PromotionCanvas.gameObject.SetActive(false);
        }
    }

}

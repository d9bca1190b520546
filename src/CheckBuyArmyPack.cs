/*
 * Offers the army pack through MissionController while the helicopter is inside this trigger, and
 * hides the PromotionCanvas when it leaves; the controller is looked up once at Start.
 */
using UnityEngine;

public class CheckBuyArmyPack : MonoBehaviour {

    MissionController missionController;
	// Use this for initialization
	void Start () {
        missionController = FindObjectOfType(typeof (MissionController)) as MissionController;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            missionController.BuyArmyPack();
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

/*
 * When a container- or car-tagged object enters the trigger, shows the matching carried object,
 * issues a delivery objective through the mission controller, and destroys the entering object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContainerCheck : MonoBehaviour {

    private bool check;
    public GameObject car, container;
    MissionController missionController;
    bool containerDelivered;
    float contador;
    bool entrou;
    int nextObjective;
	
	void Start(){
		
		missionController = FindObjectOfType (typeof(MissionController)) as MissionController;
		// The second entry of the selected mission's position list, parsed as the objective id
		// that follows pickup.
		nextObjective = int.Parse(missionController.selectedMission.missionPosition[1]);
	}
	
	void OnTriggerEnter(Collider other)
    {
		
		if ((other.gameObject.tag == "ContainerObject" || other.gameObject.tag == "CarObject")){
			
			missionController.missionIdFinal = nextObjective;
	
			// The check flag lets only the first pickup show an object and create an objective;
			// later entries still set the id and get destroyed.
			if (other.gameObject.tag == "ContainerObject" && !check){
				container.gameObject.SetActive(true);
				missionController.GenerateObjetivo (missionController.empty, missionController.RescuePoints, missionController.SignComum, 0, 0, "Take the container to the location.");
			}
			else if (other.gameObject.tag == "CarObject" && !check){
				car.gameObject.SetActive(true);
				missionController.GenerateObjetivo (missionController.empty, missionController.RescuePoints, missionController.SignComum, 0, 0, "Take the car to the location.");
			}
			
			Destroy(other.gameObject, 0.2f);
			check = true;
		}
       
    }
}

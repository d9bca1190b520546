/*
 * Acts as a storm that yaws the helicopter while it is inside this trigger, besides offering the
 * TV news pack. Entry starts pullNow, which picks a new target yaw from the horizontal distance to
 * this object and reschedules itself at random intervals. LateUpdate eases the controller's
 * yawHurricane toward that target each frame. A cow prefab is spawned around the object, and a
 * Vacarotatearound found in the scene is pointed at it.
 */
using UnityEngine;

public class CheckBuyTvNewsPack : MonoBehaviour 
{
    MissionController missionController;
    bool pullHelicopter;
    float timer;
    ChopperController controller;
    float nextHurricane;
    public GameObject vacaPrefab;
    Vacarotatearound vacarotatearound;


    void Start()
    {
        GameObject cow = Instantiate(vacaPrefab, new Vector3(transform.position.x + Random.Range(-20f, 20f), transform.position.y + Random.Range(-50f, 50f), transform.position.z + Random.Range(-20f, 20f)), Quaternion.identity) as GameObject;
        cow.transform.parent = transform;
        vacarotatearound = FindObjectOfType<Vacarotatearound>();
        vacarotatearound.target = this.gameObject;
        missionController = FindObjectOfType(typeof(MissionController)) as MissionController;
        controller = missionController.HelicopterInGame.GetComponent<ChopperController>();
        timer = 0;
        // The storm is live in every mission: it pushes only once the helicopter enters.
        pullHelicopter = false;
    }



    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            pullHelicopter = true;
            controller = other.GetComponent<ChopperController>();
            missionController.BuyTvNewsPack();
            
            Invoke("pullNow", 0.2f);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            pullHelicopter = false;
            missionController.PromotionCanvas.gameObject.SetActive(false);
        }
    }

    void pullNow()
    {
        Vector2 helicopterPoint = new Vector2(controller.gameObject.transform.position.x, controller.gameObject.transform.position.z);
        Vector2 vacaPoint = new Vector2(gameObject.transform.position.x, gameObject.transform.position.z);

        float dist = Vector2.Distance(helicopterPoint, vacaPoint);

        float dragMax = 500;
        dist = dist > dragMax ? dragMax : dist;

        // deploy runs from 0 at 500 units or more to 1 at the centre; at 250 units it is 0.5,
        // giving a target of 0.25 toward a random side.
        float deploy = dragMax - dist;
        deploy /= dragMax;
        // The int overload yields −10 to 9, so each side comes up for 10 of the 20 values.
        float side = Random.Range(-10,10) >= 0 ? 1 : -1;
        if (dist < 50)
        {
            nextHurricane = side * 0.8f;
        }
        else
        {
            nextHurricane = deploy * 0.5f * side;
        }
        Debug.Log(controller.yawHurricane);
        if (pullHelicopter)
        {
            // The next pick comes 0.1 to 5.1 s later; after exit, the next pending call zeroes the
            // yaw instead.
            Invoke("pullNow", Random.Range(0f, 50f) / 10f + 0.1f);
        }
        else
        {
            controller.yawHurricane = 0;
        }
    }

    void LateUpdate()
    {
        if(pullHelicopter)
        {
            float max = 0.05f;
            // Moves at most 0.05 per frame and snaps once within 0.05: going from 0 toward 0.25 it
            // steps 0.05, 0.10, 0.15, 0.20, then lands on 0.25.
            controller.yawHurricane = Mathf.Abs(controller.yawHurricane - nextHurricane) <= max ? nextHurricane : controller.yawHurricane;
            controller.yawHurricane = controller.yawHurricane < nextHurricane ? controller.yawHurricane + max : controller.yawHurricane > nextHurricane ? controller.yawHurricane - max : controller.yawHurricane;
            


        }
    }
}

using UnityEngine;

/// <summary>
/// Trigger zone that sets a random sideways yaw on the helicopter's ChopperController while it
/// stays inside.
/// </summary>
public class Hurricane : MonoBehaviour
{
    MissionController missionController;

    bool pullHelicopter;

    ChopperController controller;

    float nextHurricane;

    void Start()
    {
        missionController = FindObjectOfType(typeof(MissionController)) as MissionController;
        controller = missionController.HelicopterInGame.GetComponent<ChopperController>();

        pullHelicopter = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            pullHelicopter = true;
            // Starts the self-repeating pullNow chain anew; a call still pending from an earlier
            // entry is dropped, so one chain runs.
            CancelInvoke("pullNow");
            Invoke("pullNow", 0.2f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Helicopter")
        {
            pullHelicopter = false;
            controller.yawHurricane = 0.0f;
        }

    }


    void pullNow()
    {
        Vector2 helicopterPosition = new Vector2(controller.gameObject.transform.position.x, controller.gameObject.transform.position.z);
        Vector2 hurricanePosition = new Vector2(gameObject.transform.position.x, gameObject.transform.position.z);

        float helicopterDistanceFromZone = Vector2.Distance(helicopterPosition, hurricanePosition);

        float pullRange = 500.0f;  //Fixed

        // Distance is capped at 500, so strength is 0 at the edge and 1 at the centre, e.g. 250
        // away gives 0.5.
        helicopterDistanceFromZone = helicopterDistanceFromZone > pullRange ? pullRange : helicopterDistanceFromZone;

        float hurricaneStrength = pullRange - helicopterDistanceFromZone;

        hurricaneStrength /= pullRange;

        // Integers -10..9, so right is picked with 10 in 20 odds, evenly with left.
        float side = Random.Range(-10, 10) >= 0 ? 1f : -1f;

        /* make the hurricane stronger around center */
        if (helicopterDistanceFromZone < 50.0f)
        {
            // Inside 50 units a fixed 0.8 is used instead of the scaled value, which would be at
            // most 0.5.
            nextHurricane = side * 0.8f;
        }
        else
        {
            nextHurricane = (hurricaneStrength * 0.5f) * side;
        }

        Debug.Log(controller.yawHurricane);
        if (pullHelicopter)
        {
            // Next change comes after a random 0.1 to 5.1 s.
            Invoke("pullNow", (Random.Range(0f, 50f) / 10.0f) + 0.1f);
        }
        else
        {
            // The helicopter has left (its exit cleared the yaw already, OnDestroy clears it too):
            // the chain ends.
            controller.yawHurricane = 0.0f;
        }
    }

    // Gone with the tornado (filmed, the stage cleared): its push on the helicopter goes too.
    void OnDestroy()
    {
        if (controller != null)
        {
            controller.yawHurricane = 0.0f;
        }
    }

    private void LateUpdate()
    {
        if (pullHelicopter)
        {
            float jump = 0.05f;

            // Moves yawHurricane toward the target by 0.05 per frame, snapping when within one
            // step so it does not oscillate.
            controller.yawHurricane = Mathf.Abs(controller.yawHurricane - nextHurricane) <= jump ? nextHurricane : controller.yawHurricane;
            controller.yawHurricane = controller.yawHurricane < nextHurricane ? controller.yawHurricane + jump : (controller.yawHurricane > nextHurricane ? controller.yawHurricane - jump : controller.yawHurricane);
        }
    }
}

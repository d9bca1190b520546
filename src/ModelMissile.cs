/*
 * Fires a copy of missilObject from the child named missileexit once per accumulated second of
 * frame time. The copy's yaw is lowered by 20 degrees and its roll raised by 15 from the exit's
 * rotation.
 */
using UnityEngine;

public class ModelMissile : MonoBehaviour
{
    public GameObject missilObject;
    public MissionController missionController;
    float time;

    void Start()
    {
        missionController = GameObject.FindObjectOfType(typeof(MissionController)) as MissionController;
        GameObject helicopter = GameObject.FindGameObjectWithTag("Helicopter");
    }

    void Update()
    {
        // The counter resets to zero after each shot, so any time past one second is dropped.
        time += Time.deltaTime;        
        if (time >= 1f) 
        {
            ejectMissil();
            time = 0;
        }
    }   
    
    public void ejectMissil()
    {
        GameObject exit = transform.FindChild("missileexit").gameObject;
        GameObject missile = (GameObject)Instantiate(missilObject, exit.transform.position, exit.transform.rotation);
        missile.transform.localEulerAngles = new Vector3(missile.transform.localEulerAngles.x, missile.transform.localEulerAngles.y - 20f, missile.transform.localEulerAngles.z + 15f);
    }
}

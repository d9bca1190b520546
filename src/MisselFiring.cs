/*
 * Spawns a copy of the "Missil" resource at this object's position and rotation on each fire call,
 * so Start must have run before fire.
 */
using UnityEngine;

public class MisselFiring : MonoBehaviour
{
    GameObject missil;
    private bool canFire;

    void Start()
    {
        missil = (GameObject)Resources.Load("Missil");
    }

    public void fire()
    {
        Debug.Log("BOOOOOOOOOOOOM BOOOOOOOOOOOOMM");
        GameObject newMissil = (GameObject)Instantiate(missil, gameObject.transform.position, gameObject.transform.rotation);
        // Adds 15 degrees to the copy's local z angle and keeps x and y as spawned.
        newMissil.transform.localEulerAngles = new Vector3(newMissil.transform.localEulerAngles.x, newMissil.transform.localEulerAngles.y, newMissil.transform.localEulerAngles.z + 15);

    }
}

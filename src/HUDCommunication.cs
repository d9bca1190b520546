/*
 * HUD script whose init and Update are both empty.
 */
using UnityEngine;

public class HUDCommunication :  HUDScript {
    public override void init() {

    }

    void Update() {

    }
}

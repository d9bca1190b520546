/*
 * Static flag clickOutsideUI, set by clicked and cleared by parouClick, gates drag rotation in
 * MouseLook and TGMouseOrbit.
 */
using UnityEngine;

public class HUDClickManager : MonoBehaviour {

    public static bool clickOutsideUI = false;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void clicked() {
        clickOutsideUI = true;
    }

    public void parouClick() {
        clickOutsideUI = false;
    }
}

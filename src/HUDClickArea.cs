using UnityEngine;

public class HUDClickArea : MonoBehaviour {
    /// <summary>
    /// Static, so the last status set by any instance is seen everywhere.
    /// </summary>
    public static bool clickOnGui = false;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Logs on every frame.
        Debug.Log(clickOnGui);
    }

    public void clicked(bool status) {
        clickOnGui = status;
    }
}

/*
 * Switches the scene's single main camera between the camera pivots in order, each of which must
 * carry an AircraftCamera. Awake takes the glass material from the MissionController, so one must
 * exist in the scene. Start numbers every pivot by its slot and then has HUDCamera build its
 * buttons, which makes the first switch through setMainCameraToCameraIndexFirstTime. A switch
 * reparents the main camera to the chosen pivot with a zero local pose, turns the other cameras
 * off and the chosen one on. The first-time path leaves the other pivots active and deactivates
 * them two seconds later through disableUsusedCams.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour {
    public GameObject[] order;
    public Camera mainCamera;
    /// <summary>
    /// Slot picked by the first-time switch; disableUsusedCams keeps only this pivot active.
    /// </summary>
    private int indexCamera;
    private MissionController missioncontroller;
    private Material glassmat;
	
	private void Awake() {
		missioncontroller = FindObjectOfType<MissionController> ();
        glassmat = missioncontroller.GlassMat;
	}
    
    void Start () {

        for (int i = 0; i < order.Length; i++) {
            AircraftCamera ac = order[i].GetComponent<AircraftCamera>();
            // If an entry in order has no AircraftCamera, ac is null and this assignment throws.
            ac.index = i;
        }

        HUDCamera hudCamera = FindObjectOfType<HUDCamera>();
        hudCamera.initHudCameras();
    }
    
    void Update () {
	
	}

    public void setMainCameraToCameraIndex(int index) {
        // The views are switched here, so a pending disableUsusedCams must not switch them again.
        CancelInvoke("disableUsusedCams");
        mainCamera.gameObject.transform.parent = order[index].transform;
        mainCamera.transform.localPosition = Vector3.zero;
        mainCamera.transform.localEulerAngles = Vector3.zero;
        mainCamera.nearClipPlane = 2f;
        mainCamera.farClipPlane = CameraFarController.MAX_CAMERA_FAR;
        Debug.Log("-----mainCamera " + CameraFarController.MAX_CAMERA_FAR);

        // Every camera is disabled before the chosen one is enabled, so the chosen camera runs
        // disable and then enable; CameraTower, for one, restores its field of view before
        // narrowing it again.
        for (int i = 0; i < order.Length; i++) {
            AircraftCamera ac = order[i].GetComponent<AircraftCamera>();
            ac.disable();
            ac.gameObject.SetActive(false);
        }

        for (int i = 0; i < order.Length; i++) {
            AircraftCamera ac = order[i].GetComponent<AircraftCamera>();

            if (i == index) {
                // Slot 1 gets a dark grey reflect colour of 0.15 on the glass, and every other
                // slot gets white.
                if (i == 1) {
                    glassmat.SetColor("_ReflectColor", new Color(0.15f, 0.15f, 0.15f, 1.0f));
                }
                else {
                    glassmat.SetColor("_ReflectColor", new Color(1f, 1f, 1f, 1.0f));
                }

                ac.gameObject.SetActive(true);
                ac.enable();
            }
        }
    }

    public void setMainCameraToCameraIndexFirstTime(int index) {
        mainCamera.gameObject.transform.parent = order[index].transform;
        mainCamera.transform.localPosition = Vector3.zero;
        mainCamera.transform.localEulerAngles = Vector3.zero;
        mainCamera.nearClipPlane = 2f;
        mainCamera.farClipPlane = CameraFarController.MAX_CAMERA_FAR;
        Debug.Log("-----mainCamera " + CameraFarController.MAX_CAMERA_FAR);

        // Unlike the normal switch, the other pivots stay active here until disableUsusedCams
        // runs.
        for (int i = 0; i < order.Length; i++) {
            AircraftCamera ac = order[i].GetComponent<AircraftCamera>();
            ac.disable();
        }

        for (int i = 0; i < order.Length; i++) {
            AircraftCamera ac = order[i].GetComponent<AircraftCamera>();

            if (i == index) {
                indexCamera = i;
                ac.gameObject.SetActive(true);
                ac.enable();
            }
        }
        Invoke("disableUsusedCams", 2f);
    }

    /// <summary>
    /// Only deactivates the other pivots' objects; their disable was already called by the
    /// first-time switch.
    /// </summary>
    private void disableUsusedCams() {
        for (int i = 0; i < order.Length; i++) {
            AircraftCamera ac = order[i].GetComponent<AircraftCamera>();
            if (i != indexCamera)
                ac.gameObject.SetActive(false);
        }
    }

}

/*
 * Fills the camera selector buttons from CameraManager.order and turns selections into camera
 * switches. initHudCameras, called from CameraManager.Start, renames each button after its pivot,
 * writes its 1-based number and makes the first switch for any toggle already on. clicked matches
 * the active toggle's name back to a slot. Both lookups rely on toggles and buttons sharing names,
 * and clicked needs init and initHudCameras to have run first, since they assign group and
 * cameraManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HUDCamera : HUDScript {

    private ToggleGroup group;

    private CameraManager cameraManager;

    public RectTransform[] lstCameras;
    private bool ignoreSecondClick;

    public override void init() {
        group = GetComponentInChildren<ToggleGroup>();
    }

    public void initHudCameras() {
        cameraManager = FindObjectOfType<CameraManager>();
        // lstCameras must have at least as many entries as order, or the indexing throws.
        for (int i = 0; i < cameraManager.order.Length; i++) {
            lstCameras[i].name = cameraManager.order[i].name;
            Text text = lstCameras[i].FindChild("Text").GetComponent<Text>();
            
            text.text = lstCameras[i].name.ToUpper();

            Text txtNumber = lstCameras[i].FindChild("Number").GetComponent<Text>();
            Text txtLabel = lstCameras[i].FindChild("Label").GetComponent<Text>();

            txtNumber.text = "" + (i+1);
            txtLabel.text = "" + (i+1);
        }

        Toggle[] toggles = gameObject.GetComponentsInChildren<Toggle>();
        for (int i = 0; i < toggles.Length; i++) {
            if (toggles[i].isOn) {
                int index = 0;
                // Names are compared case-insensitively; a toggle matching no button falls back to
                // slot 0.
                for (int j = 0; j < lstCameras.Length; j++) {
                    if (toggles[i].name.ToLower() == lstCameras[j].name.ToLower()) {
                        index = j;
                        break;
                    }
                }
                // Each toggle that is on makes a first-time switch, so with several on the last
                // one wins.
                cameraManager.setMainCameraToCameraIndexFirstTime(index);
            }
        }
    }

    void Update() {

    }

    public void clicked() {
        // Clicks within 0.1 seconds of a handled one are dropped until enableNextClick clears the
        // flag.
        if (!ignoreSecondClick) {
            ignoreSecondClick = true;
            IEnumerator<Toggle> activeToggles = group.ActiveToggles().GetEnumerator();
            activeToggles.MoveNext();
            Toggle on = activeToggles.Current;

            int index = 0;
            for (int i = 0; i < lstCameras.Length; i++) {
                if (on.name.ToLower() == lstCameras[i].name.ToLower()) {
                    index = i;
                    break;
                }
            }
            cameraManager.setMainCameraToCameraIndex(index);
            Invoke("enableNextClick", 0.1f);
        }
    }

    private void enableNextClick(){
        ignoreSecondClick = false;
    }

}

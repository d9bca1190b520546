/*
 * Handles the HUD toggle buttons that show either the camera panel, the options panel or the
 * flight instruments. init collects the two panels, sizes them from the canvas reference
 * resolution and applies any toggle already on. clicked applies the given button name while a
 * toggle in the group is on and falls back to the instruments when none is.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HUDBotoes : HUDScript {
    private ToggleGroup group;

    public HUDPainel painelCameras;
    public HUDPainel painelOptions;

    private HUDPainel[] paineis;

    private Vector3 desloc;

    public GameObject instruments;

    public CanvasScaler scaler;

    public override void init() {
        group = GetComponent<ToggleGroup>();
        paineis = new HUDPainel[2];
        paineis[0] = painelCameras;
        paineis[1] = painelOptions;

        for (int i = 0; i < paineis.Length; i++) {
            HUDPainel p = paineis[i].gameObject.GetComponent<HUDPainel>();
            p.initPainel(scaler.referenceResolution);
        }

        Toggle[] toggles = gameObject.GetComponentsInChildren<Toggle>();
        bool activated = false;
        for (int i = 0; i < toggles.Length; i++) {
            if (toggles[i].isOn) {
                activate(toggles[i].name);
                activated = true;
            }
        }
        // Runs after the loop in every case, so init ends with the instruments shown and both
        // panels sent back.
        activate("none");
    }

    /// <summary>
    /// Names are compared in lower case: "none" shows the instruments and any other name hides
    /// them, while only "camera" or "options" activate and raise a panel. Both panels are sent back
    /// first, so at most one is in front.
    /// </summary>
    private void activate(string toActivate) {
        painelCameras.toBack();
        painelOptions.toBack();

        if (toActivate.ToLower() == "none")
            instruments.SetActive(true);
        else
            instruments.SetActive(false);

        if (toActivate.ToLower() == "camera") {
            painelCameras.gameObject.SetActive(true);
            painelCameras.toFront();
        }
        else if (toActivate.ToLower() == "options") {
            painelOptions.gameObject.SetActive(true);
            painelOptions.toFront();
        }
    }

    public void clicked(string name) {
        // Only the first active toggle is read; the null branch covers a group with none on.
        IEnumerator<Toggle> activeToggles = group.ActiveToggles().GetEnumerator();
        activeToggles.MoveNext();
        Toggle on = activeToggles.Current;

        HUDBotoes hud = FindObjectOfType<HUDBotoes>();
        if (on != null) {
            activate(name);
        } else {
            activate("none");
        }
    }
}

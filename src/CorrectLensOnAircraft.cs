/*
 * Drives this object's LensFlare from the nearest ancestor that carries a CorrectLens. Every 0.4 s
 * it copies that component's brightness. When changeFlare is set, it also picks a big or small
 * flare by distance, or removes the flare when the camera's field of view is not 60.
 */
using UnityEngine;

public class CorrectLensOnAircraft : MonoBehaviour {

    private LensFlare lens;
    public Flare flareBig;
    public Flare flareSmall;
    public bool changeFlare = false;

    private CorrectLens correctLens;

    // Use this for initialization
    void Start () {
        lens = gameObject.GetComponent<LensFlare>();
        if (lens != null)
        {
            InvokeRepeating("changeBrightness", .4f,.4f);
            bool found = false;
            Transform father = gameObject.transform.parent;
            // Walks up the parent chain, starting at the direct parent, until it finds an ancestor
            // with a CorrectLens.
            while (!found) {
                
                CorrectLens tempCorrectLens = father.gameObject.GetComponent<CorrectLens>();
                if (tempCorrectLens != null)
                {
                    found = true;
                    correctLens = tempCorrectLens;
                    if (lens != null)
                    {
                        lens.brightness = correctLens.flareBrightness;
                    }
                }
                else {
                    father = father.transform.parent;
                }
            }
        }
	}

    public void changeBrightness()
    {
        if (lens != null && correctLens != null)
        {
            lens.brightness = correctLens.flareBrightness;

            if (changeFlare)
            {
                // Distances under 100 use the big flare; the field-of-view check runs afterwards,
                // so it overrides either choice.
                if (correctLens.distance < 100) {
                    lens.flare = flareBig;
                }
                else
                {
                    lens.flare = flareSmall;
                }
                if (correctLens.cameraFieldofView != 60) {
                    lens.flare = null;
                }
            }
        }
    }

}

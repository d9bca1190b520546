/*
 * Once a CameraForLens is found at Start, every half second it works out a flare brightness for
 * this object from its distance to that camera and the camera's field of view. The brightness, the
 * distance and the field of view are left in public fields for other scripts to read. With no such
 * camera, the fields keep their defaults.
 */
using UnityEngine;

public class CorrectLens : MonoBehaviour {

    [HideInInspector]
    public float flareBrightness;
    [HideInInspector]
    public float distance;
    [HideInInspector]
    public float cameraFieldofView;
    
    private GameObject objCamera;
    private Camera cam;

    public float flareDivisor = 18;
    public float minimumSize = 0.1f;
    public float divisorField = 15;

	// Use this for initialization
	void Start () {
        CameraForLens camera = FindObjectOfType<CameraForLens>();
        if (camera != null)
        {
            objCamera = camera.gameObject;
            cam = objCamera.GetComponent<Camera>();
            flareBrightness = 0;
            InvokeRepeating("correctLens", 0.5f, 0.5f);
        }
    }

    public void correctLens()
    {
        if (objCamera != null)
        {
            distance = Vector3.Distance(objCamera.transform.position, gameObject.transform.position);
            // Brightness falls off inversely with distance: with the default divisor of 18, a
            // distance of 36 gives 0.5.
            flareBrightness = flareDivisor / distance;
            cameraFieldofView = cam.fieldOfView;

            float minimum = minimumSize;
            // Any field of view other than 60 scales brightness by fov/divisorField, capped at 1
            // (for example 7.5/15 = 0.5), and halves the lower bound.
            if (cameraFieldofView != 60)
            {
                float posibleDivisor = cameraFieldofView / divisorField;
                posibleDivisor = posibleDivisor > 1 ? 1 : posibleDivisor;
                flareBrightness = flareBrightness * posibleDivisor ;
                minimum = minimumSize / 2;
            }
            // Clamps the result to the range [minimum, 1].
            flareBrightness = flareBrightness > 1 ? 1 : flareBrightness < minimum ? minimum : flareBrightness;
            
        }
    }
	
}

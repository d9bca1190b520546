using UnityEngine;

/// <summary>
/// Two-finger pinch changes cam's field of view; spreading the fingers zooms in.
/// </summary>
public class PinchZoom : MonoBehaviour {

    public Camera cam;

    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    /// <summary>
    /// Not used here; only the perspective field of view is changed.
    /// </summary>
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

    void Start() {
    }

    void Update() {
        // Any number of touches other than exactly two is ignored, so a third finger stops the
        // zoom.
        if (Input.touchCount == 2) {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
            
            // Change the field of view based on the change in distance between the touches.
            cam.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

            // Clamp the field of view to make sure it's between 0.1 and 179.9.
            cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, 0.1f, 179.9f);
        }
    }
}

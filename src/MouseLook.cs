/*
 * Rotates this object's local orientation by dragging with a touch or the left mouse button, but
 * only while HUDClickManager.clickOutsideUI is set. Each frame the drag offset from a recently
 * sampled start point feeds turn amounts that are added to the current Euler angles, which are
 * then limited in pitch and yaw. centerView instead eases the rotation back to the one recorded in
 * Start. The result is published in the static eulerLocalRotation.
 */
using UnityEngine;


public class MouseLook: MonoBehaviour {
    public string ZoomInputAxis = string.Empty;

    //---- RESTRICTIONS ------
    public float ZoomSpeed = 100.0f;
    public float MinFOV = 1.0f;
    public float MaxFOV = 179.0f;


    //---- START -----
    private Vector3 startOrientation;

    //---- MOUSE -----
    public static Vector3 eulerLocalRotation = Vector3.zero;
    private bool FirstClick;
    private Vector3 MouseStart;
    private float CameraAngleX = 180.0f, CameraAngleY = 0.0f;
    private float speedOfRotationX = 0.16f, speedOfRotationY = 0.1f;
    private Vector3 resetView;
    private Quaternion resetQuaternion;
    private int ctdReset;
    private int ctdLook;
    private bool canCenterView;
    private int ctdCenterView;

    public void Start() {
        startOrientation = gameObject.transform.localEulerAngles;
        resetQuaternion = gameObject.transform.localRotation;
    }

    public void Update() {
        ctdLook++;

        // On the first frame only, the view is set to resetView, which is never assigned, and then
        // to resetQuaternion, the start orientation.
        if (ctdReset == 0) {
            gameObject.transform.localEulerAngles = resetView;
            gameObject.transform.localRotation = resetQuaternion;

            ctdReset++;
        }

        var touchClicked = false;
        // The last touch in the array decides: Began or Moved count as pressed, Ended or Canceled
        // as released, and Stationary keeps the earlier touch's result; without a touch press the
        // left mouse button is used.
        foreach (var item in Input.touches) {
            if (item.phase == TouchPhase.Began) {
                touchClicked = true;
            } else if (item.phase == TouchPhase.Moved) {
                touchClicked = true;
            } else if (item.phase == TouchPhase.Canceled || item.phase == TouchPhase.Ended) {
                touchClicked = false;
            }
        }

        if (!touchClicked)
            touchClicked = Input.GetMouseButton(0);

        if (touchClicked && HUDClickManager.clickOutsideUI) {
            if (FirstClick) {
                MouseStart = Input.mousePosition;
                FirstClick = false;
            }
            var DistanceMouseX = (Input.mousePosition - MouseStart).x;
            var DistanceMouseY = (Input.mousePosition - MouseStart).y;
            // These accumulate for the whole drag and are added to the current angles every frame,
            // so the turn rate grows while the pointer stays offset; releasing resets both to 0
            // and the view stops.
            CameraAngleX += DistanceMouseX * speedOfRotationX * Time.deltaTime;
            CameraAngleY += DistanceMouseY * -speedOfRotationY * Time.deltaTime;

            // Resampling the start point every second frame makes the offset measure recent
            // movement rather than distance from the press point.
            if (ctdLook % 2 == 0)
                MouseStart = Input.mousePosition;
        }
        else {
            FirstClick = true;
            CameraAngleX = 0;
            CameraAngleY = 0;
        }
        Vector3 aux = new Vector3(gameObject.transform.localEulerAngles.x + CameraAngleY, gameObject.transform.localEulerAngles.y + CameraAngleX, gameObject.transform.localEulerAngles.z);
        // Pitch is kept out of 50 to 290 and yaw out of 115 to 230 by snapping to the limit on the
        // same side of 180: a pitch of 60 becomes 50, 200 becomes 290, 30 stays. Exactly 180
        // matches neither range and passes through.
        aux.x = (aux.x < 180 && aux.x > 50 ? 50 : aux.x > 180 && aux.x < 290 ? 290 : aux.x);
        aux.y = (aux.y < 180 && aux.y > 115 ? 115 : aux.y > 180 && aux.y < 230 ? 230 : aux.y);

        if (canCenterView) {
			//centralizar o view
			gameObject.transform.localRotation = Quaternion.Slerp (gameObject.transform.localRotation, resetQuaternion, Time.deltaTime * 5f);
			float rotX = Mathf.Abs(gameObject.transform.localRotation.x - resetQuaternion.x);
			float rotY = Mathf.Abs(gameObject.transform.localRotation.y - resetQuaternion.y);  
			float rotZ = Mathf.Abs(gameObject.transform.localRotation.z - resetQuaternion.z);             
			float tolerance = 0.005f;
			// Centering ends with an exact snap once the x, y and z quaternion components are each
			// within 0.005 of the target, or on the 32nd centering frame at the latest; w is not
			// compared.
			if ((rotX < tolerance && rotY < tolerance && rotZ < tolerance) || ctdCenterView > 30) {
				gameObject.transform.localRotation = resetQuaternion;
				canCenterView = false;
                ctdCenterView = 0;
            }

            ctdCenterView++;
		} else {
            gameObject.transform.localEulerAngles = aux;
        }

        eulerLocalRotation = gameObject.transform.localEulerAngles;
	}

    public void centerView() {
        canCenterView = true;
    }
}

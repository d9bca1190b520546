/*
 * Orbits this camera around the aircraft at the root of its hierarchy and keeps it aimed at the
 * aircraft's MainRotor child. Start reads the orbit distance from AircraftInfo.cameraDistance.
 * Each Update turns drag input, only while HUDClickManager.clickOutsideUI is set, into a yaw and a
 * clamped pitch around the aircraft's flattened heading, places the camera at that distance plus a
 * height offset and aims it. After three idle seconds, or when centerView is called, the angles
 * step back to the default view behind the aircraft.
 */
using UnityEngine;



public class TGMouseOrbit : MonoBehaviour {	
	public  float CameraZOffset = 30f;
    public  float CameraYOffset = 8f;
	private  float CameraAngleX = 180f;
    private bool FirstClick;
	private Vector3 MouseStart;
	private float speedOfRotationX = 1f;
	private float speedOfRotationY = 0.5f;
	private float CameraAngleY = 0f;
    public float minYAngle = -30f;
    public float maxYAngle = 10f;
    private Transform TargetAeroplane;
    /// <summary>
    /// Counts tracked frames: frame 0 records firstPosition, frame 1 restores it with the default
    /// angles, and losing the target sets it back to 1 so the next tracked frame repeats that
    /// restore.
    /// </summary>
    private int ctdReset;
    private Vector3 firstPosition;
    private Vector3 resetQuaternion;
    private bool canCenterView;
    private Transform mainRotorTransform;

	public void Start () {
        ctdReset = 0;
		Aircraft aircraft = transform.root.gameObject.GetComponent<Aircraft>();
        AircraftInfo aircraftInfo = aircraft.gameObject.GetComponent<AircraftInfo>();
		CameraZOffset = aircraftInfo.cameraDistance;
		TargetAeroplane = aircraft.transform;
        mainRotorTransform = Extensions.Search(TargetAeroplane, "MainRotor");
    }

    float timecenter = 0;

    public void Update () {
		if (null != TargetAeroplane) {
            if (ctdReset == 1) {
                transform.position = firstPosition;
                CameraAngleX = 180f;
                CameraAngleY = 0f;
            }
             
            bool clicked = false;
            foreach (var item in Input.touches) {
                if (item.phase == TouchPhase.Began) {
                    clicked = true;
                    timecenter = 0;
                } else if (item.phase == TouchPhase.Moved) {
                    clicked = true;
                } else if (item.phase == TouchPhase.Canceled || item.phase == TouchPhase.Ended) {
                    clicked = false;
                }
            }

            if (!clicked)
                clicked = Input.GetMouseButton(0);
            
            if (clicked && HUDClickManager.clickOutsideUI) {
                if (FirstClick) {
                    MouseStart = Input.mousePosition;
                    FirstClick = false;
                }

                var DistanceMouseX = (Input.mousePosition - MouseStart).x;
                var DistanceMouseY = (Input.mousePosition - MouseStart).y;
                CameraAngleX += DistanceMouseX * speedOfRotationX * Time.deltaTime;
                CameraAngleY += DistanceMouseY * -speedOfRotationY * Time.deltaTime;

                // Pitch is clamped to minYAngle..maxYAngle, -30 to 10 by default; yaw only wraps
                // from above 359.9 to 0.
                CameraAngleY = (CameraAngleY > maxYAngle ? maxYAngle : CameraAngleY < minYAngle ? minYAngle : CameraAngleY);

                if (CameraAngleX > 359.9f)
                    CameraAngleX = 0;

                if (CameraAngleY > 359.9f)
                    CameraAngleY = 0;
            } else {
                FirstClick = true;
                // timecenter counts seconds without input and is zeroed by a new touch, so
                // centering starts after 3 idle seconds.
                timecenter += Time.deltaTime;
            }

            Vector3 DesiredCameraDirection = TargetAeroplane.forward;
            DesiredCameraDirection.y = 0;
            DesiredCameraDirection.Normalize();
            // The heading is flattened to horizontal and then rotated by the angles; a yaw of 180
            // and pitch of 0 point backwards, so with offsets 30 and 8 the camera sits 30 units
            // behind and 8 above the aircraft.
            DesiredCameraDirection = Quaternion.Euler(CameraAngleY, CameraAngleX, 0) * DesiredCameraDirection;
            
            Vector3 DesiredCameraPosition = TargetAeroplane.position;
		
			DesiredCameraPosition += DesiredCameraDirection * CameraZOffset;
			DesiredCameraPosition += new Vector3 (0.0f,1.0f, 0.0f) * CameraYOffset;
			
            if (timecenter > 3 && !clicked) {
                centerView();
                timecenter = 0;
            }

			if (canCenterView) {
				//centralizar o view
				timecenter = 0;
				float avanco = 0.5f;
				// Each frame moves yaw 0.5 degrees toward 180 and pitch toward 0, snapping once
				// within 0.5: a yaw of 180.3 becomes 180 at once, 183.2 needs seven frames.
				CameraAngleX = (CameraAngleX - avanco > 180f ? CameraAngleX - avanco : CameraAngleX + avanco < 180f ? CameraAngleX + avanco : 180f);
				CameraAngleY = (CameraAngleY - avanco > 0f ? CameraAngleY - avanco : CameraAngleY + avanco < 0f ? CameraAngleY + avanco : 0f);
				if (CameraAngleX == 180f && CameraAngleY == 0f) {
					canCenterView = false;
				}
			}

			transform.position = DesiredCameraPosition; 
			transform.LookAt(mainRotorTransform);
            // Tilts the aim 6 degrees about the camera's local x axis after LookAt.
            transform.Rotate(6, 0, 0);
            
            if (ctdReset == 0) {
                firstPosition = transform.position;
            }
			ctdReset++;
		} else {
			ctdReset = 1;
		}	      
	}

    public void centerView() {
        canCenterView = true;
    }	
}

/*
 * Places a camera near the aircraft's bottom light, backed off from it, and turns it toward a
 * target while keeping it level. The placement is worked out on the first enable and its local
 * position is cached for later enables. For models other than "ufo(Clone)", the first
 * LightBlinking whose object name contains "bottom" in any case is both the placement point and
 * the look target. For "ufo(Clone)", the camera is placed at the object found by Search for
 * "BEACON_BOTTOM" and looks at "PivotHead".
 */
using UnityEngine;

public class CameraGear : AircraftCamera
{
    private GameObject pivotCamera;
    private GameObject pivotToLookAt;
    
    /// <summary>
    /// Local position saved on the first enable. Because it is local, it stays relative to the
    /// camera's parent.
    /// </summary>
    private Vector3 finalPos;
	// Use this for initialization
	public override void  init () {
	}
    private void Update()
    {
    }
    

    public override void enable()
    {
        if (pivotCamera == null)
        {
            ChopperController chopper = FindObjectOfType<ChopperController>();
            if (chopper.gameObject.name != "ufo(Clone)")
            {
                LightBlinking[] blinkings = chopper.GetComponentsInChildren<LightBlinking>();
                for (int i = 0; i < blinkings.Length; i++)
                {

                    // A case-insensitive substring test: "Light_Bottom" matches, and the first
                    // match ends the search. If nothing matches, pivotCamera stays null and the
                    // placement below cannot run.
                    if (blinkings[i].gameObject.name.ToLower().IndexOf("bottom") >= 0)
                    {
                        pivotCamera = blinkings[i].gameObject;
                        pivotToLookAt = blinkings[i].gameObject;
                        break;
                    }
                }
            }
            else
            {
                pivotToLookAt = chopper.transform.Find("PivotHead").gameObject;
                pivotCamera = chopper.transform.Search("BEACON_BOTTOM").gameObject;
            }
            this.gameObject.transform.position = pivotCamera.transform.position;
            // The offsets use the camera's own forward and right at the time of the first enable:
            // 6 units back and 1 unit to the right of the light.
            this.gameObject.transform.position -= this.gameObject.transform.forward * 6.0f;
            this.gameObject.transform.position += this.gameObject.transform.right * 1.0f;
            finalPos = this.gameObject.transform.localPosition;

        }
        this.gameObject.transform.localPosition = finalPos;
        this.gameObject.transform.LookAt(pivotToLookAt.transform);
        // Zeroing pitch and roll keeps the camera level, so it faces the target only in heading.
        this.gameObject.transform.localEulerAngles = new Vector3(0,this.gameObject.transform.localEulerAngles.y,0);

    }
   
    public override void disable()
    {

    }
}

/*
 * Places the camera at the helicopter's "PivotHead" child and hides the helicopter's mesh
 * renderers while this view is active; disable shows them again. The pivot and the renderer list
 * are both found on the first enable and then reused.
 */
using UnityEngine;
using System.Collections;

public class CameraClear : AircraftCamera
{
    private ArrayList listToDisable;

    /// <summary>
    /// Cached after the first successful lookup. enable requires a ChopperController with a
    /// "PivotHead" child, because the position is copied from this object.
    /// </summary>
    private GameObject pivotCamera;
    


	// Use this for initialization
	public override void  init () {
	}

    public override void enable()
    {
        if (pivotCamera == null)
        {
            ChopperController chopper = FindObjectOfType<ChopperController>();
            if (chopper != null)
            {
                Transform bone = chopper.transform.Find("PivotHead");
                if (bone != null)
                {
                    pivotCamera = bone.gameObject;
                }
            }
            
        }

        // The position is copied once per enable and is not followed afterward.
        this.gameObject.transform.position = pivotCamera.transform.position;

        if (listToDisable == null)
        {
            listToDisable = new ArrayList();
            ChopperController chopper = FindObjectOfType<ChopperController>();
            MeshRenderer[] meshes =  chopper.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshes.Length; i++) {
                // Only renderers that are enabled at the first enable are recorded, so ones that
                // were already hidden stay hidden after disable.
                if (meshes[i].enabled) {
                    listToDisable.Add(meshes[i]);
                }
            }
        }
        MouseLook mouse = GetComponent<MouseLook>();
        if (mouse != null)
        {
            mouse.centerView();
        }
        enableDisableList(listToDisable, false);
    }

    public override void disable()
    {
        // A disable that comes before any enable finds a null list and changes nothing.
        enableDisableList(listToDisable, true);

    }

    private void enableDisableList(ArrayList lst, bool status)
    {
        if (lst == null)
            return;
        for (int i = 0; i < lst.Count; i++)
        {
            MeshRenderer rend = (MeshRenderer)lst[i];
            rend.enabled = status;
        }
    }
}

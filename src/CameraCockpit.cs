/*
 * Moves the camera to just behind the helicopter's "PivotHead" point and sets a near clip of 0.2.
 * It activates the registered objects and deactivates the others, including the pilot models,
 * while the view is active; disable reverses both lists. init must run before any add call or
 * enable, because it creates the two lists.
 */
using UnityEngine;
using System.Collections;

public class CameraCockpit : AircraftCamera
{
    private ArrayList listOnEnable;
    private ArrayList listOnDisable;

    private GameObject pivotCamera;

	// Use this for initialization
	public override void  init () {
        // Fresh lists replace any earlier ones, so calling init again drops every earlier
        // registration.
        listOnEnable = new ArrayList();
        listOnDisable = new ArrayList();

    }

    public void addEnableGameObject( GameObject obj)
    {
        listOnEnable.Add(obj);
    }

    public void addDisableGameObject(GameObject obj)
    {
        listOnDisable.Add(obj);
    }

    private void enableDisableList(ArrayList lst, bool status)
    {
        if (lst == null)
            return;
        for (int i = 0; i < lst.Count; i++)
        {
            GameObject obj = (GameObject)lst[i];
            obj.SetActive(status);
        }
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
                    Transform model = chopper.transform.Find("Model");
                    // Looks for "piloto_0" through "piloto_9" in order and stops at the first
                    // missing name. With piloto_0 and piloto_1 present and piloto_2 missing, two
                    // objects are added and piloto_3 is never checked. A "Model" child is
                    // required.
                    for (int i = 0; i < 10; i++)
                    {
                        Transform pilot = model.Find("piloto_" + i);
                        if (pilot != null)
                        {
                            addDisableGameObject(pilot.gameObject);
                        }
                        else
                        {
                            break;
                        }
                    }

                }
            }

        }

        // The 0.5 offset is along world z, not along the helicopter's own axes.
        this.gameObject.transform.position = new Vector3(pivotCamera.transform.position.x, pivotCamera.transform.position.y, pivotCamera.transform.position.z - 0.5f);
        MouseLook mouse = GetComponent<MouseLook>();
        if (mouse != null)
        {
            mouse.centerView();
        }
        Camera myCam = GetComponentInChildren<Camera>();
        myCam.nearClipPlane = 0.2f;
        enableDisableList(listOnEnable, true);
        enableDisableList(listOnDisable, false);
    }

    public override void disable()
    {
        enableDisableList(listOnEnable, false);
        enableDisableList(listOnDisable, true);
    }
}

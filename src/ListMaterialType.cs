/*
 * At Start, logs the shader and name of each listed material whose shader description contains
 * "Cutout" or "Leaves".
 */
using UnityEngine;

public class ListMaterialType : MonoBehaviour {

    public Material[] materialList;

	// Use this for initialization
	void Start () {

        foreach (Material mat in materialList)
        {
            if (mat.shader.ToString().Contains("Cutout") || mat.shader.ToString().Contains("Leaves"))
            {
                Debug.Log("material " + mat.shader.ToString() + " --> " + mat.name);
            }
        }
	    			
	}
}

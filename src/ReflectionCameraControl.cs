/*
 * Reverses backface culling while this camera renders and restores it afterwards and on destroy.
 * After rendering it targets the MirrorReflection texture, in edit mode too.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public class ReflectionCameraControl : MonoBehaviour {
	void OnPreRender()
	{
        GL.SetRevertBackfacing(true);    
	}

	void OnPostRender()
	{
	  GetComponent<Camera>().targetTexture = MirrorReflection.m_ReflectionTexture;
	  GL.SetRevertBackfacing(false);
	}

	void OnDestroy()
	{
	  GL.SetRevertBackfacing(false); 
	}
}

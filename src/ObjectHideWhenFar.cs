/*
 * Shows or hides every MeshRenderer on this object and its children as a collider carrying
 * ColisorTrigger enters or leaves this object's trigger. The renderers are gathered once, in Start
 * or on the first setStatus, and then reused.
 */
using UnityEngine;

public class ObjectHideWhenFar : MonoBehaviour
{
	private MeshRenderer[] renders;

	private void Start()
	{
		if (renders == null)
		{
			findRenders();
		}
	}

	private void findRenders()
	{
		MeshRenderer ownRenderer = base.gameObject.GetComponent<MeshRenderer>();
		if (ownRenderer != null)
		{
			// GetComponentsInChildren also returns this object's own renderer, so that renderer is
			// listed once more at the end.
			MeshRenderer[] childRenderers = base.gameObject.GetComponentsInChildren<MeshRenderer>();
			this.renders = new MeshRenderer[childRenderers.Length + 1];
			for (int i = 0; i < childRenderers.Length; i++)
			{
				this.renders[i] = childRenderers[i];
			}
			this.renders[childRenderers.Length] = ownRenderer;
		}
		else
		{
			this.renders = base.gameObject.GetComponentsInChildren<MeshRenderer>();
		}
	}

	public void setStatus(bool enable)
	{
		if (renders == null || renders.Length == 0)
		{
			findRenders();
		}
		for (int i = 0; i < renders.Length; i++)
		{
			renders[i].enabled = enable;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<ColisorTrigger>() != null)
		{
			this.setStatus(true);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.GetComponent<ColisorTrigger>() != null)
		{
			this.setStatus(false);
		}
	}
}

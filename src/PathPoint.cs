/*
 * Caches this waypoint's Transform in Awake and hides its mesh at Start, so path points stay
 * invisible during play.
 */
using UnityEngine;

public class PathPoint : MonoBehaviour
{
	public Transform myTransform;

	private void Awake()
	{
		this.myTransform = base.GetComponent<Transform>();
	}

	private void Start()
	{
		MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
		if (meshRenderer != null)
		{
			meshRenderer.enabled = false;
		}
	}
}

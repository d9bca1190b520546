using UnityEngine;

public class PathPoint : MonoBehaviour
{
	public Transform myTransform;

	public PathPoint()
	{
	}

	private void Awake()
	{
		// Cached in Awake so other scripts can read it from their Start.
		this.myTransform = base.GetComponent<Transform>();
	}

	private void Start()
	{
		MeshRenderer component = base.gameObject.GetComponent<MeshRenderer>();
		if (component != null)
		{
			// Hidden only at run time; the marker stays visible while editing.
			component.enabled = false;
		}
	}
}

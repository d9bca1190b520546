/*
 * MainMovement orbits this object around lookObject about world up by -speed × deltaTime degrees.
 */
using UnityEngine;

public class RotateCamAround : HeadMovement {
	public GameObject lookObject;
	public float speed = 1f;

	protected override void MainMovement()
	{
		transform.RotateAround(lookObject.transform.position,Vector3.up,  -speed * Time.deltaTime);
	}
}

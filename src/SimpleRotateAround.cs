using UnityEngine;

public class SimpleRotateAround : MonoBehaviour
{
	public float speed = 1f;

	public GameObject lookObject;

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		if (this.lookObject)
		{
			// Speed is in degrees per second about world up. It is negated, so positive speeds
			// turn anticlockwise seen from above.
			base.transform.RotateAround(this.lookObject.transform.position, Vector3.up, -this.speed * Time.deltaTime);
		}
	}
}

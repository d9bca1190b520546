using UnityEngine;

/// <summary>
/// The on-screen stick on the HUD's Manche. While the pointer, pressed on it, is held, direction
/// is the pointer's offset from its centre in radii, at most 1 long; it is zero when let go.
/// </summary>
public class Joystick : MonoBehaviour
{
    public Vector2 direction;
    // Radius in pixels when the object has no RectTransform size.
    public float radius = 75f;
    private bool held;

    void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            held = false;
            direction = Vector2.zero;
            return;
        }
        RectTransform rect = GetComponent<RectTransform>();
        float r = (rect != null && rect.sizeDelta.x > 0) ? rect.sizeDelta.x * 0.5f : radius;
        Vector2 offset = new Vector2(Input.mousePosition.x - transform.position.x, Input.mousePosition.y - transform.position.y);
        if (Input.GetMouseButtonDown(0))
        {
            held = offset.magnitude <= r;
        }
        if (held)
        {
            direction = offset / r;
            if (direction.magnitude > 1f)
            {
                direction = direction.normalized;
            }
        }
    }
}

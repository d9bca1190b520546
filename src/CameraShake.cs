using UnityEngine;

public class CameraShake : MonoBehaviour {

    // Transform of the GameObject you want to shake
    private Transform camTransform;

    // Desired duration of the shake effect
    public float shake = .5f;

    // A measure of magnitude for the shake. Tweak based on your preference
    public float shakeAmount = 1f;

    // A measure of how quickly the shake effect should evaporate
    public float decreaseFactor = 1f;

    // Rest position the shake is centred on and returns to
    public Vector3 originalPos;
    bool getstate;
    void Awake()
    {
        camTransform = transform;
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }


    void Update()
    {
        // The rest position is captured on the first Update, not in Awake, so setup moves made
        // before then are included.
        if (!getstate)
        {
            originalPos = transform.localPosition;
            getstate = true;
        }

        // A shake lasts shake / decreaseFactor seconds, which is 0.5 s with the defaults. Setting
        // shake above zero restarts it.
        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            // Once the shake is spent, the camera is pinned to originalPos every frame, overriding
            // other local moves.
            camTransform.localPosition = originalPos;
        }

    }
}

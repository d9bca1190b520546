using UnityEngine;

public abstract class AircraftCamera : MonoBehaviour {

    public int index;

    /// <summary>
    /// Unity calls Start once before the first Update, which triggers subclass setup.
    /// </summary>
    void Start() {
        init();
    }

	public abstract void init();
    public abstract void enable();
    public abstract void disable();

}

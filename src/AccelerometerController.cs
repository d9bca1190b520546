using UnityEngine;

/// <summary>
/// Empty component; accelerometer work is done in CalibrationManager.
/// </summary>
public class AccelerometerController : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        
    }
}

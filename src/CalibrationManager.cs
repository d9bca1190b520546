/*
 * Low-pass filters the accelerometer each physics step. Calibrate takes the current filtered
 * reading as rest and stores the inverse of the rotation from (0, 0, -1) onto it, and
 * FixedAcceleration applies that to later readings. Before Calibrate runs, the matrix is all
 * zeros.
 */
using UnityEngine;

public class CalibrationManager : MonoBehaviour
{
    static float kFilterFactor = 0.5f;
    static Vector3 accel;
    static Vector3 prev;
    static Matrix4x4 calibrationMatrix;
    public static Vector3 accelerationSnapshot;

    // Use this for initialization
    void Start ()
	{
		
	}
	
    
    public static void Calibrate ()
	{
        accelerationSnapshot = accel;

        Quaternion rotateQuaternion = Quaternion.FromToRotation (new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
        calibrationMatrix = Matrix4x4.TRS (Vector3.zero, rotateQuaternion, new Vector3 (1.0f, 1.0f, 1.0f)).inverse;

        Debug.Log("CalibrationManager.Calibrate()");
    }
    
    //Device independent
    public static Vector3 FixedAcceleration()
    {
        Vector3 fixedAcceleration = calibrationMatrix.MultiplyVector(accel);
        return fixedAcceleration;
    }
    
    void FixedUpdate()
    {
        // Each step is half the new unit reading plus half the previous value: from zero, a steady
        // (0, 0, -1) gives z -0.5, then -0.75.
        accel = Input.acceleration.normalized * kFilterFactor + (1.0f - kFilterFactor) * prev;
        prev = accel;
    }
}

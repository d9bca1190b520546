/*
 * On each fixed step, feeds the Aircraft's aileron, nose and rudder inputs. On mobile these come
 * from the accelerometer or the manual control; on desktop they come from the Roll, Pitch and yaw
 * input axes. Values are clamped to [-1, 1], and X and Z magnitudes below 0.01 are zeroed, so 1.3
 * becomes 1 and an X of -0.005 becomes 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickManche : JoystickController {

	private float manualX;
	private float manualY;
	private float manualZ;
	
	private Vector3 accel = Vector3.zero;
	public static float rudderButton = 0f;
	public static bool usingAccelerometer = true;
	public static Vector2 axis = Vector2.zero;

	private Aircraft aircraft;
	private float max = 1f;
	private float min = .01f;

	void FixedUpdate () {

		if(aircraft == null){

			aircraft = FindObjectOfType<Aircraft>();
			return;
		}



		if(DevicePlatform.IsMobile()){

			if(usingAccelerometer)
				controllerAccelerometer();
			else
				controllerManche();

		}else{
			
			controllerSetas();

			// controllerManche runs only when Roll and Pitch both read exactly zero.
			if(manualX == 0 && manualY == 0){
				controllerManche();
			}
		}


		manualX = manualX > max ?max: manualX < -max? -max : manualX;
		manualY = manualY > max ?max: manualY < -max? -max : manualY;
		manualZ = manualZ > max ?max: manualZ < -max? -max : manualZ;

		manualX = Mathf.Abs(manualX) < min ? 0 : manualX;
		manualZ = Mathf.Abs(manualZ) < min ? 0 : manualZ;

		aircraft.inputAileron = manualX;
		aircraft.inputNose = manualY;
		aircraft.inputRudder = manualZ;
	}

	void controllerAccelerometer(){

		
		// In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the reading is scaled by
		// 0.8; an x of 0.5 gives a manualX of -0.4.
		accel = CalibrationManager.FixedAcceleration() * Time.deltaTime * 40f;

		Debug.Log("accel.y "+accel.y.ToString("N2"));

		manualX = - accel.x;
		manualY = accel.y;
		axis.x = manualX;
		axis.y = manualY;
	}

	void controllerManche(){

	}
	
	void controllerSetas(){
		// Reading the axes clears the static usingAccelerometer, which switches the mobile branch
		// over to controllerManche.
		usingAccelerometer = false;

		manualX = Input.GetAxis("Roll");
		manualY = Input.GetAxis("Pitch");
		manualZ = Input.GetAxis("yaw");

		axis.x = manualX;
		axis.y = manualY;

	}

	public override void clicked() {

	}

	public override void init() {

	}
}

/*
 * Enables joypad movement only after the shared hitCount has stayed at exactly 1 for three fixed
 * steps in a row; any other value resets the count.
 */
using UnityEngine;

public class JoystickEye : JoystickController {

	public static Vector3 eyePosition;

	private int ctd;
	void startEye ()  {
		hitCount = 0;
	}

	void FixedUpdate () {

		if (hitCount == 1) {
			ctd ++;
			if (ctd > 2) {

				enableJoypadMove = true;
			}
		}else{
			ctd = 0;
			enableJoypadMove = false;
		}
	}

	public override void init() {
		Invoke ("startEye",0.5f);
	}
	public override void clicked() {
 
	}
}

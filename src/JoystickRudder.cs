/*
 * Start builds doubleButtonSize at twice the size of originalButtonSize and centred on it:
 * (100,100,40,20) becomes (80,90,80,40), and both are centred at (120,110).
 */
using UnityEngine;

public class JoystickRudder : JoystickController {

	private float manual;
	private Rect originalButtonSize;
	private Rect doubleButtonSize;
	private bool smallSize = true;


	void Start ()  {

		float w = originalButtonSize.width * 2f;
		float h = originalButtonSize.height * 2f;

		doubleButtonSize = new Rect(originalButtonSize.x - w/4f,originalButtonSize.y - h/4f,w,h);

	}
	public override void clicked() {

	}

	public override void init() {

	}
}

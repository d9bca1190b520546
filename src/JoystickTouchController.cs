/*
 * Turns mouse or touch input into the JoystickController's start, move and release callbacks. On
 * mobile, each touch is routed by phase with its finger id, and a frame with no touches at all
 * calls fullRelease. On desktop, the left mouse button acts as touch 0.
 */
using UnityEngine;

public class JoystickTouchController : MonoBehaviour {
	
	public Camera activeCamera;
	
	public JoystickController joystickController;

	private bool isMouseDown;

	private Transform activeTransform;

	private Vector3 lastMousePosition = Vector3.zero;

	void Start (){
	
	}
	
	void Update () {
	}


	void checkScreenTouch (){

		if(DevicePlatform.IsMobile()){
			bool fullRelease = true;

			// A Stationary touch triggers no callback but still counts as a finger down, so it
			// blocks fullRelease.
			foreach (Touch touch in Input.touches){
				fullRelease = false;
				if(touch.phase == TouchPhase.Began){
					joystickController.onStartTouch(touch.position,touch.fingerId);
				}
				if (touch.phase == TouchPhase.Moved){
					joystickController.onMoveTouch(touch.position,touch.fingerId);
				}
				if (touch.phase == TouchPhase.Ended  || touch.phase == TouchPhase.Canceled){
					joystickController.onReleaseTouch(touch.position,touch.fingerId);
				}
			}

			if(fullRelease){
				joystickController.fullRelease();
			}

		}else{
		
			if (Input.GetMouseButton(0)) {
				if(Input.GetMouseButtonDown(0)) {
					isMouseDown = true;
					joystickController.onStartTouch(Input.mousePosition,0);
				}else if (isMouseDown){
					// A move is reported only when the mouse position has changed since the last
					// report.
					if(lastMousePosition != Input.mousePosition){
						lastMousePosition = Input.mousePosition;
						joystickController.onMoveTouch(Input.mousePosition,0);
					}
				}
			}else {
				if (isMouseDown) {
					isMouseDown = false;
					joystickController.onReleaseTouch(Input.mousePosition,0);
				}
			}
		}
	}
}

/*
 * Base behaviour for on-screen joystick controls. Awake runs the subclass init, attaches a
 * JoystickTouchController that points back at this instance, sizes the joypad from the screen, and
 * starts the repeating fade-in. Touch callbacks from that controller drive the fades: a new touch
 * cancels a pending fade-out, and a release schedules one. The static hitCount is shared by every
 * subclass instance and is zeroed on any release.
 */
using UnityEngine;
using UnityEngine.UI;
public abstract class JoystickController : MonoBehaviour {

	private Vector2 startTouch;

	private Vector3 inputTouch = Vector3.zero;

	public float joypadMaxPositionX = 0.06f;

	public float joypadMaxPositionY = 0.06f;

	public bool onReleaseReturnPosition = true;

	private Vector2 lastMousePosition = Vector2.zero;

	private float factorScale;

	private bool joypadResized;

	private Rect joypadActiveArea;

	private Rect joypadDirectionalPivot;

	/// <summary>
	/// fullRelease sets the touch ids to -2 (joypad) and -3 (fire) as no-touch markers, so they
	/// stay apart from the mouse id 0 and from finger ids passed in by the touch controller.
	/// </summary>
	private int joypadTouchID;

	private int fireButtonTouchID;

	static public bool blockFadeOut = false;

	static public int hitCount;

	[HideInInspector]
	public float factorScaleByResolution;

	[HideInInspector]
	public bool enableJoypadMove = true;

	[HideInInspector]
	public JoystickTouchController joystickTouchController;

	private float maxAlfa = 1f;

	private float alfa;
	
	private bool fadeoutActive;
	private bool fadeInActive;

	private static float SCREEN_REFERENCE_WIDTH = 480f;

	private static float SCREEN_REFERENCE_HEIGHT = 320f;

	private static float SCREEN_REFERENCE = 1.5f;

	void Awake () {
		// init runs before the touch controller is attached, so a subclass's init cannot rely on
		// joystickTouchController being set yet.
		init();
		joystickTouchController = gameObject.AddComponent (typeof(JoystickTouchController)) as JoystickTouchController;
		joystickTouchController.joystickController = this;

		redimesionJoypad ();
		redimensionFireButton ();

		if(!fadeInActive){
			fadeInActive = true;
			InvokeRepeating("fadeInAll",0.1f,0.1f);
		}
		
	}

	public void redimensionFireButton(){
		float xFactorScale = Screen.width/SCREEN_REFERENCE_WIDTH;
		float yFactorScale = Screen.height/SCREEN_REFERENCE_HEIGHT;
	}

	public void redimesionJoypad(){
	
		float width = Screen.width;
		float height = Screen.height;
		float screenRelation = (width/height);

		// Any screen ratio other than 3:2 shrinks the joypad travel limits, once however often this
		// runs. The default 0.06 becomes 0.036 on X and 0.054 on Y.
		if(screenRelation != SCREEN_REFERENCE && !joypadResized){
			joypadResized = true;
			joypadMaxPositionX = joypadMaxPositionX*0.6f;
			joypadMaxPositionY = joypadMaxPositionY*0.9f;
		}

		// This is the aspect ratio divided by 1.5: a 1920x1080 screen gives 1.778/1.5 ≈ 1.185, and
		// a 480x320 screen gives exactly 1. factorScale is the height divided by 320, so 1080
		// gives 3.375.
		factorScaleByResolution = screenRelation/SCREEN_REFERENCE;

		factorScale = Screen.height/SCREEN_REFERENCE_HEIGHT;

		float xFactorScale = Screen.width/SCREEN_REFERENCE_WIDTH;
		float yFactorScale = Screen.height/SCREEN_REFERENCE_HEIGHT;
	
	}

	void FixedUpdate () {
		
	}

	public void onStartTouch(Vector2 position,int touchID){

		// A new touch stops a pending or running fade-out; the flags keep InvokeRepeating from
		// stacking a second copy of the same fade.
		if (fadeoutActive) {	
			fadeoutActive = false;
			CancelInvoke("fadeOutAll");
		}
		if(!fadeInActive){
			fadeInActive = true;
			InvokeRepeating("fadeInAll",0.1f,0.1f);
		}

	}


	public void onMoveTouch(Vector2 position,int touchID){

	}


	public void onReleaseTouch(Vector2 position,int touchID){

		if(fireButtonTouchID == touchID){
			fireButtonTouchID = -3;
		}

		hitCount = 0;
		if(!fadeoutActive){
			fadeoutActive = true;
			// The fade-out waits 1 s before its first step and then repeats every 0.1 s, so a
			// touch within that second cancels it before anything changes.
			InvokeRepeating("fadeOutAll",1f,0.1f);
		}

	}

	/// <summary>
	/// Clears both touch ids and every stored position; the touch controller calls it when no
	/// finger is on the screen.
	/// </summary>
	public void fullRelease(){
		
		joypadTouchID = -2;
		fireButtonTouchID = -3;
		startTouch = Vector2.zero;
		inputTouch = Vector3.zero;
		lastMousePosition = Vector2.zero;
	}


	private void fadeOutAll(){

	}

	private void fadeInAll(){

	}


	private void fadeTexture(GUITexture texture){
		
		if(texture != null){

			// Color is a struct, so the alpha is changed on a copy and written back; assigning to
			// texture.color.a directly would not compile.
			Color temp = texture.color;
			temp.a = alfa;
			texture.color = temp;
		}

		
	}	

	public abstract void clicked();

	public abstract void init();
}

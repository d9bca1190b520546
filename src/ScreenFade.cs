/*
 * Fades a full-screen GUI texture through a small state machine. Fade raises alpha, calls a named
 * method on a target through SendMessage at full dark, then clears; FadeOut starts dark, calls the
 * method at once and only clears. Static calls act on one instance that is set in Awake and kept
 * across scenes, and before that they do nothing.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour {
	enum Status {
		idle	= 0,
		fade_in	= 1,
		fade_max	= 2,
		fade_out	= 3,
	};

	public GUITexture		currentGUITexture;
	public GameObject		eventTarget;
	public float			alphaVariation;
	public Camera			currentCamera;
	public string			eventTargetFunction;

	static ScreenFade		instance;
	Status					status;
	float					variation;
	float					speed = 3.0f;
	Color					color;

	void Awake()
	{
		DontDestroyOnLoad(	gameObject);
		instance		= this;
		currentGUITexture.color = Color.white;
	}

	void Start()
	{
		SetSize();
	}

	public static void SetDepth(int depth)
	{
		if (instance != null) {
			if (instance.currentCamera.depth != depth) {
				instance.currentCamera.depth = depth;
			}
		}
	}

	public static void FullDark()
	{
		if (instance != null) {
			instance.color = Color.white;
			instance.currentGUITexture.color = instance.color;
		}
	}

	public static void FadeOut(GameObject eventTarget, string eventTargetFunction, float alphaVariation = 0.05f)
	{
		if (instance != null) {
			// With the default 0.05 and speed 3, alpha changes by 0.15 per OnGUI call, about seven
			// calls to clear from full dark.
			alphaVariation *= instance.speed;
			FullDark();
			instance.alphaVariation		= alphaVariation;
			instance.eventTargetFunction	= eventTargetFunction;
			instance.color = Color.white;
			instance.variation = -instance.alphaVariation;
			instance.status		= Status.fade_out;

			// The callback runs at once, before any clearing, because this path never passes
			// through fade_max.
			if (eventTarget != null)
			{
				eventTarget.SendMessage(eventTargetFunction);	
			}
		}
	}

	public static void Fade(GameObject eventTarget, string eventTargetFunction, float alphaVariation = 0.05f)
	{
		if (instance != null) {
			alphaVariation *= instance.speed;
			instance.eventTarget	= eventTarget;
			instance.alphaVariation	= alphaVariation;
			instance.eventTargetFunction	= eventTargetFunction;
			instance.color = Color.white;
			// Starts fully transparent and climbs by the scaled step on each OnGUI call until it
			// is clamped at 1.
			instance.color.a = 0.0f;
			instance.variation = instance.alphaVariation;
			instance.status		= Status.fade_in;
		}
	}
	void SetSize()
	{
		Rect rect = currentGUITexture.pixelInset;
		// The texture is ten pixels larger than the screen and centred, so its edges stay covered;
		// at 1920 wide the width is 1930 and x is -965.
		int width	= Screen.width + 10;
		int height = Screen.height + 10;
		rect.x = -(width / 2);
		rect.y = - (height / 2);

		rect.width = width;
		rect.height = height;
		currentGUITexture.pixelInset = rect;
	}

	void OnGUI()
	{
		if (status != Status.idle)
		{
			color.a += variation;

			if (status == Status.fade_in)
			{
				if (color.a >= 1)
				{
					color.a = 1.0f;
					status = Status.fade_max;
				}
			}
			else if (status == Status.fade_max)
			{
				// Stays at full dark until a target exists, then fires the callback once and
				// reverses the step so the texture clears.
				if (eventTarget != null) {
					eventTarget.SendMessage (eventTargetFunction);
					variation = - variation;
					status = Status.fade_out;
				}
			}
			else if (status == Status.fade_out)
			{
				if (color.a <= 0)
				{
					color.a = 0.0f;
					status = Status.idle;					
				}
			}
			currentGUITexture.color = color;
			SetSize ();
		}
	}
}

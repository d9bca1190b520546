/*
 * Drives the sound of a set of TGEngine objects. Start collects each engine's idle, stage1, stage2
 * and far child audio sources into parallel arrays, then switches all engines on. Each
 * FixedUpdate, while canUpdateVolume is set, the ChopperController's motorInput becomes the
 * throttle. Each running engine eases its rate toward it, derives thrust and fuel use, and maps
 * the rate to pitch and band volumes, scaled by the listener's angle around a "pointer" child
 * aimed at the camera. turnEngineOff clears the flag and starts the repeating shuttingDown fade;
 * after that, FixedUpdate holds the volumes at a floor that starting raises.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TGEnginesManager : MonoBehaviour
{
	public Camera mainCamera;
	public TGEngine[] engines;
	/// <summary>
	/// Parallel arrays with the same index as engines, filled once in Start.
	/// </summary>
	AudioSource[] audioIdle, audioState1, audioState2, audioFar;
	public bool isCameraCockpit;
	public Transform CamPos;
	[HideInInspector] public Transform Pointer;
	[HideInInspector] public float ListenerAngle;
	[HideInInspector] public float throttle;
	/// <summary>
	/// Multiplier applied to the floor volumes set while the engines are stopped.
	/// </summary>
	[HideInInspector]
	public float volumeDivisorMinimo = 1f;
	/// <summary>
	/// Multiplier applied to every source after each running step's volume calculation.
	/// </summary>
	public float volumeDivisorMotorLigado = 1f;
	/// <summary>
	/// Floor volume for stage1 while stopped: raised by starting up to 0.02, reset to 0 by
	/// shuttingDown.
	/// </summary>
	float minimumVolume;
	bool canUpdateVolume;
	ChopperController chopperController;
		public float fan;

	void Start ()
	{
		// Start needs a "pointer" child, a ChopperController on this object, mainCamera assigned
		// and four named audio children per engine, or these lookups throw.
		Pointer = transform.Find ("pointer");
		chopperController = GetComponent<ChopperController> ();
		
		audioIdle = new AudioSource[engines.Length];
		audioState1 = new AudioSource[engines.Length];
		audioState2 = new AudioSource[engines.Length];
		audioFar = new AudioSource[engines.Length];
		
		for(int i = 0; i<engines.Length; i++){
			TGEngine engine = engines[i];
			engine.Idle = engine.transform.Find ("idle").GetComponent<AudioSource> ();
			engine.Stage1 = engine.transform.Find ("stage1").GetComponent<AudioSource> ();
			engine.Stage2 = engine.transform.Find ("stage2").GetComponent<AudioSource> ();
			engine.Far = engine.transform.Find ("far").GetComponent<AudioSource> ();
			
			audioIdle[i] = engine.Idle;
			audioState1[i] = engine.Stage1;
			audioState2[i] = engine.Stage2;
			audioFar[i] = engine.Far;
		}
		
		CamPos = mainCamera.transform;
				
		turnEngineOn();
	}
	
	void FixedUpdate ()
	{
		if (canUpdateVolume) {
			Pointer.LookAt (CamPos);
		
			// Mathf.Lerp clamps its t to 0..1, so throttle is motorInput clamped; 1.3 gives 1.
			throttle = Mathf.Lerp (0f, 1f, chopperController.motorInput);
			if (throttle < 0f) {
				throttle = 0f;
			}
		
		
		
			for(int i = 0; i<engines.Length; i++){
				// currentPower restarts at 0 each step; at a 0.02 s step, t = 0.02 * 100 = 2
				// clamps to 1, so it equals the full target power.
				float currentPower = 0f;
				TGEngine engine = engines[i];
		engine.throttle = throttle;
				if (engine.on) {
					if (engine.wepOn) {
						currentPower = Mathf.Lerp (currentPower, engine.power + engine.wepOrAbPoweradd, Time.deltaTime * 100f);
					} else {
						currentPower = Mathf.Lerp (currentPower, engine.power, Time.deltaTime * 100f);
					}
					// rate is a 0..100 percentage easing toward throttle; rate 0, throttle 1,
					// inertia 2, step 0.02 gives t = 0.04 and rate 4.
					engine.rate = Mathf.Lerp (engine.rate, engine.throttle * 100f, Time.deltaTime * engine.inertia);
					// 9.8 converts power to force; power 500 at rate 50 gives 500 * 0.5 * 9.8 =
					// 2450.
					engine.thrust = currentPower * (engine.rate / 100f) * 9.8f;
					engine.fuelConsumption = (engine.fuelConsumRate + engine.fuelConsumRateAB) * (engine.rate / 100f);
				} else {
					engine.rate = Mathf.Lerp (engine.rate, 0f, Time.deltaTime * engine.inertia);
				
				}
			
				//// Audio ////
		
				fan = 10f + engine.rate;
		
				// FanRPM is 10 + rate, so it spans 10 to 110 and drives every pitch and volume
				// band below.
				engine.FanRPM = fan;
		
				// FanRPM 60, IdleRpmSample 100, PitchFactor 1 gives pitch 1.4; only idle pitch has
				// a 0.5 floor.
				audioIdle[i].pitch = 0.8f + engine.FanRPM / engine.IdleRpmSample * engine.PitchFactor;
				if (audioIdle[i].pitch < 0.5f) {
					audioIdle[i].pitch = 0.5f;
				}
		
				audioState1[i].pitch = 0.8f + engine.FanRPM / engine.S1RpmSample * engine.PitchFactor;
				audioState2[i].pitch = 0.8f + engine.FanRPM / engine.S2RpmSample * engine.PitchFactor;
		
				if (audioIdle[i].volume > engine.IdleMax) {
					audioIdle[i].volume = engine.IdleMax;
				}
				if (audioState1[i].volume > engine.S1Max) {
					audioState1[i].volume = engine.S1Max;
				}
				if (audioState1[i].volume < 0f) {
					audioState1[i].volume = 0f;
				}
				if (audioState2[i].volume < 0f) {
					audioState2[i].volume = 0f;
				}
				
		
				ListenerAngle = Pointer.localEulerAngles.y;
		
				if (engine.on) {
					if (!audioFar[i].isPlaying) {
						audioFar[i].Play ();
					}
					if (!audioIdle[i].isPlaying) {
						audioIdle[i].Play ();
					}
					if (!audioState1[i].isPlaying ) {
						audioState1[i].Play ();
					}
					if (!audioState2[i].isPlaying) {
						audioState2[i].Play ();
					}
					
		
					// Idle is full below IdleOut, fades by SmoothStep up to IdleOutEnd, and is
					// silent above it. With IdleOutEnd 50 and FanRPM 40, t = 10 / 50 = 0.2. FanRPM
					// exactly equal to IdleOut matches neither test and keeps the last volume.
					engine.IdleOutDiff = engine.IdleOutEnd - engine.FanRPM;
					if (engine.FanRPM < engine.IdleOut) {
						audioIdle[i].volume = engine.IdleMax;
					}
					if (engine.FanRPM > engine.IdleOut) {
						audioIdle[i].volume = Mathf.SmoothStep (0f, engine.IdleMax * engine.FullAngleCoeff, engine.IdleOutDiff / engine.IdleOutEnd);
					}
					if (engine.FanRPM > engine.IdleOutEnd) {
						audioIdle[i].volume = 0f;
					}
		
		
					// These tests run in order and later ones overwrite earlier ones. Above S1In
					// it uses the fade-in curve, above S1Out the fade-out curve, and above
					// S1OutEnd it is silent.
					engine.S1InDiff = engine.S1InEnd - engine.FanRPM;
					engine.S1OutDiff = engine.S1OutEnd - engine.FanRPM;
					if (engine.FanRPM < engine.S1In) {
						audioState1[i].volume = 0f;
					}
					if (engine.FanRPM > engine.S1In) {
						audioState1[i].volume = Mathf.SmoothStep (engine.S1Max * engine.FullAngleCoeff, 0f, engine.S1InDiff / engine.S1InEnd);
					}
					if (engine.FanRPM > engine.S1Out) {
						audioState1[i].volume = Mathf.SmoothStep (0f, engine.S1Max * engine.FullAngleCoeff, engine.S1OutDiff / engine.S1OutEnd);
					}
					if (engine.FanRPM > engine.S1OutEnd) {
						audioState1[i].volume = 0f;
					}
		
					engine.S2InDiff = engine.S2InEnd - engine.FanRPM;
					engine.S2OutDiff = engine.S2OutEnd - engine.FanRPM;
					if (engine.FanRPM < engine.S2In) {
						audioState2[i].volume = 0f;
					}
					if (engine.FanRPM > engine.S2In) {
						audioState2[i].volume = Mathf.SmoothStep (engine.S2Max * engine.FullAngleCoeff, 0f, engine.S2InDiff / engine.S2InEnd);
					}
					if (engine.FanRPM > engine.S2Out) {
						audioState2[i].volume = Mathf.SmoothStep (0f, engine.S2Max * engine.FullAngleCoeff, engine.S2OutDiff / engine.S2OutEnd);
					}
					if (engine.FanRPM > engine.S2OutEnd) {
						audioState2[i].volume = 0f;
					}
		
		
					//Angle wise volume
					if (ListenerAngle > 120f && ListenerAngle < 440f) {
						// The coefficient is set after this step's volumes, so it takes effect on
						// the next step. The 240..360 range overrides the 1.5 set here.
						engine.FullAngleCoeff = 1.5f;
					}
		
					if (ListenerAngle > 0f && ListenerAngle < 120f) {
						// Angle 60 gives Lerp(0.35, 1.5, 0.5) = 0.925.
						engine.FullAngleCoeff = Mathf.Lerp (0.35f, 1.5f, ListenerAngle / 120f);
					}
		
					if (ListenerAngle > 240f && ListenerAngle < 360f) {
						// Angle 300 gives t = 360 / 300 - 0.5 = 0.7, so -0.8 + 2.3 * 0.7 = 0.81.
						engine.FullAngleCoeff = Mathf.Lerp (-0.8f, 1.5f, 360f / ListenerAngle - 0.5f);
					}
		
					/// Far back ///
		
		
		
					if (engine.FanRPM > 15f) {
						// Runs only when FanRPM is above 15, that is rate above 5. Seen from
						// behind (90..270) at 50..3500 units, the far sound grows 0.2 per second,
						// and it shrinks closer in. From the front it drains to a floor of 0.2 *
						// FanRPM / 100.
						if (ListenerAngle > 90f && ListenerAngle < 270f) {
							if (Vector3.Distance (CamPos.position, transform.position) > 50f && Vector3.Distance (CamPos.position, transform.position) < 3500f) {
								audioFar[i].volume += 0.2f * Time.deltaTime;
							} else if (Vector3.Distance (CamPos.position, transform.position) < 50f) {
								audioFar[i].volume -= 0.3f * Time.deltaTime;
							}
						} else {
							audioFar[i].volume -= 0.2f * Time.deltaTime;
							if (audioFar[i].volume < 0.2f) {
								audioFar[i].volume = 0.2f * (engine.FanRPM / 100f);
							}
						}
					} else {
						audioFar[i].volume -= 0.3f * Time.deltaTime;
						if (audioFar[i].volume < 0f) {
							audioFar[i].volume = 0f;
						}
					}
				}
			}
			
			
			// Runs after all engines, on volumes already written this step.
			for(int i = 0; i<engines.Length; i++){
				audioIdle[i].volume = audioIdle[i].volume * volumeDivisorMotorLigado;
				audioState1[i].volume = audioState1[i].volume * volumeDivisorMotorLigado;
				audioState2[i].volume = audioState2[i].volume * volumeDivisorMotorLigado;
				audioFar[i].volume = audioFar[i].volume * volumeDivisorMotorLigado;
			}
			
		} else if (!IsInvoking ("shuttingDown")) {
			// Engine off: once shuttingDown has faded the sounds out.
			//Audio DHC6
			for(int i = 0; i<engines.Length; i++){
				// Only stage1 keeps an audible floor, so a starting ramp is heard on that band
				// alone.
				audioIdle[i].volume = 0f * volumeDivisorMinimo;
				audioState1[i].volume = minimumVolume * volumeDivisorMinimo;
				audioState2[i].volume = 0f * volumeDivisorMinimo;
				audioFar[i].volume = 0f * volumeDivisorMinimo;
			}
		}
	}

	/// <summary>
	/// Cancels any pending fade so it cannot keep lowering volumes after a restart; minimumVolume
	/// is left as it is.
	/// </summary>
	public void turnEngineOn(){
		canUpdateVolume = true;
		CancelInvoke ("shuttingDown");
		for(int i = 0; i<engines.Length; i++){
			TGEngine engine = engines[i];
		
			engine.on = true;
		}
	}
	
	public void turnStarterOn(){
		starting();
	}
	
		
	/// <summary>
	/// shuttingDown is called inside the loop, so it runs once per engine right away, and each call
	/// can schedule its own repeat.
	/// </summary>
	public void turnEngineOff(){
		for(int i = 0; i<engines.Length; i++){
			TGEngine engine = engines[i];
		
			engine.timer = 0f;
			engine.StartUp = false;
			canUpdateVolume = false;
		
			engine.on = false;
		
			shuttingDown();
		}
	}
	
	/// <summary>
	/// Adds 0.001 every 0.05 s until 0.02 is reached: 20 steps, about one second.
	/// </summary>
	void starting()
	{
		float up = 0.001f;
		float max = 0.02f;
		minimumVolume = minimumVolume < max ? minimumVolume + up : max;

		// DHC6 Engines don't have startup audio like UH60 and others
		if (minimumVolume != max) {
			Invoke ("starting", 0.05f);
		}
	}
	
	/// <summary>
	/// Lowers every source by 0.001 per 0.05 s call; from 0.5 that takes 500 calls, about 25 s. It
	/// repeats only while the first engine's stage1 volume is nonzero.
	/// </summary>
	void shuttingDown()
	{
		for(int i = 0; i<engines.Length; i++){
			float down = 0.001f;
			audioIdle[i].volume = audioIdle[i].volume > 0f ? audioIdle[i].volume - down : 0f;
			audioState1[i].volume = audioState1[i].volume > 0f ? audioState1[i].volume - down : 0f;
			audioState2[i].volume = audioState2[i].volume > 0f ? audioState2[i].volume - down : 0f;
			audioFar[i].volume = audioFar[i].volume > 0f ? audioFar[i].volume - down : 0f;
		}
		minimumVolume = 0f;
		if (audioState1[0].volume != 0f) {
			Invoke ("shuttingDown", 0.05f);
		}
	}
}

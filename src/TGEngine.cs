/*
 * Stores tuning values and runtime state for an engine: power, fuel burn, startup and three audio
 * stages plus a far source. It holds no logic, so all behaviour lives in other components that
 * read these public fields.
 */
using UnityEngine;

public class TGEngine : MonoBehaviour {


	public float power;
	public float inertia;
	//extra 武器和加力武器/ 额外增加的
	public float wepOrAbPoweradd;
	public float fuelConsumRate;
	public float fuelConsumRateAB;
	public float startUpTime;
    /// <summary>
    /// Hidden from the Inspector but still public, so scripts can set it while the Inspector does
    /// not show it.
    /// </summary>
    [HideInInspector]
    public float timer;
    [HideInInspector]
    public float fuelConsumption;
    [HideInInspector]
    public bool wepOn;

    //throttle rate/ 节流阀速率
    public float rate;
    public bool StartUp;
	public bool on;
	public float thrust;

    //throttle percent/
    public float throttle;

	
	public AudioSource Idle, Stage1, Stage2, Far;
    [HideInInspector]
    public float FanRPM;
    [HideInInspector]
    public bool StartingUp;
    [HideInInspector]
    public float FullAngleCoeff;

    public int IdleRpmSample;
    public int S1RpmSample;
    public int S2RpmSample;
    
    public float IdleMax;
    public float S1Max;
    public float S2Max;

    public float IdleOut;
    public float IdleOutEnd;
    [HideInInspector]
    public float IdleOutDiff;

    /// <summary>
    /// Each stage has start and end points for fading in and out, with a hidden Diff field beside
    /// each pair.
    /// </summary>
    public float S1In;
    public float S1InEnd;
    [HideInInspector]
    public float S1InDiff; 
      
    public float S1Out;
    public float S1OutEnd;
    [HideInInspector]
    public float S1OutDiff;

    public float S2In;
    public float S2InEnd;
    [HideInInspector]
    public float S2InDiff;

    public float S2Out;
    public float S2OutEnd;
    [HideInInspector]
    public float S2OutDiff;
   
    public float PitchFactor;
}

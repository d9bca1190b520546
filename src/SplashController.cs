/*
 * Startup logic: Awake keeps the screen on, lowers background loading priority and can clear
 * PlayerPrefs in debug builds. When quality level 6 is current, it picks a level from estimated
 * fill rate against screen size. Mobile platforms then lose antialiasing. Start leads to an
 * asynchronous load of the Loading scene.
 */
using UnityEngine;
using System.Collections;

public class SplashController : MonoBehaviour
{
	public static bool loadedSplash = false;
	private AsyncOperation async = null;
	public static int overallQuality = 6; //a quality level not existing by default
	
	public bool resetPlayerPrefs = false;
	
	void CheckTextureFormat()
	{
		string[] formats = System.Enum.GetNames(typeof(TextureFormat));
		foreach(string format in formats)
		{
			try{
				// Formats whose query throws UnityException are skipped silently.
				TextureFormat f = (TextureFormat)System.Enum.Parse(typeof(TextureFormat), format);
				if(SystemInfo.SupportsTextureFormat(f))
				{
					Debug.Log("SupportsTextureFormat : "+f);
				}
			}
			catch(UnityException)
			{
				
			}
		}
	}
	
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		if(resetPlayerPrefs && Debug.isDebugBuild)
		{
			PlayerPrefs.DeleteAll();
		}
		
		overallQuality = QualitySettings.GetQualityLevel();
		if(overallQuality == 6) // not set
		{
			SelectAutomaticQuality();
		}
		
		if(Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.IPhonePlayer ||
		   Application.platform == RuntimePlatform.WP8Player ||
		   Application.platform == RuntimePlatform.WSAPlayerARM)
		{
			QualitySettings.antiAliasing = 0;
			QualitySettings.SetQualityLevel(QualitySettings.GetQualityLevel(), true); //reapply VSync Count
		}
	}
	
	void SelectAutomaticQuality()
	{
		// Captures the current shadow, texture-limit and anisotropy settings to restore them if
		// the level stays the same.
		overallQuality = (int)QualitySettings.currentLevel;
		float shadowDistance = QualitySettings.shadowDistance;
		int masterTextureLimit = QualitySettings.masterTextureLimit;
		bool anisoFilter = QualitySettings.anisotropicFiltering == AnisotropicFiltering.ForceEnable;
		
		int shaderLevel = SystemInfo.graphicsShaderLevel; //10,20,30,40
		
		int techPower = SystemInfo.graphicsPixelFillrate;
		int systemMemoryRemainingSize = SystemInfo.systemMemorySize - SystemInfo.graphicsMemorySize;
		int procCount = SystemInfo.processorCount;
		
		// A negative fill rate is replaced by an estimate. Shader level 30 with 4 cores and 1024
		// MB left gives 3000 × 2 × 2 = 12000.
		if(techPower < 0)
		{
			if( shaderLevel < 10 )
				techPower = 1000;
			else if( shaderLevel < 20 )
				techPower = 1300;
			else if( shaderLevel < 30 )
				techPower = 2000;
			else
				techPower = 3000;
			if(procCount >= 6)
			{
				techPower *= 3;
			}
			else if(procCount >= 3)
			{
				techPower *= 2;
			}
			if(systemMemoryRemainingSize < 512)
			{
				techPower /= 2;
			}
			else
			{
				techPower *= 2;
			}
		}
		
		//how much of this power is used for 32bits (w*h)/(320*180) * 60fps ?
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		// Example: 1280×720 gives (921600 + 120000) × 0.00003 = 31.248.
		float requiredTech = (screenWidth * screenHeight + 120000) * .00003f;
		float[] performanceMul = {5, 30, 80, 130, 200, 320};
		int i = 0;
		// i rises while techPower beats requiredTech times the next multiplier, capped at 5.
		// Against 31.248, 12000 beats 320× (9999.4) and reaches 5, while 5000 stops at 3 since
		// 200× is 6249.6.
		while(i<5 && techPower > requiredTech * performanceMul[i+1])
			i += 1;
		
		Debug.Log("Device Supported Quality: " +
		          string.Format("{0}x{1} need {2} has {3} = {4} level", screenWidth, screenHeight, requiredTech, techPower, i)
		          );
		
		overallQuality = i;
		// A changed level applies its whole preset. Otherwise, captured settings that differ are
		// written back, and unforced anisotropy becomes Disable below level 2 and Enable from 2
		// up.
		if((int)QualitySettings.currentLevel != overallQuality)
		{
			QualitySettings.currentLevel = (QualityLevel)overallQuality;
		}
		else
		{
			if(QualitySettings.shadowDistance != shadowDistance)
			{
				QualitySettings.shadowDistance = shadowDistance;
			}
			if(QualitySettings.masterTextureLimit != masterTextureLimit)
			{
				QualitySettings.masterTextureLimit = masterTextureLimit;
			}
			if((QualitySettings.anisotropicFiltering == AnisotropicFiltering.ForceEnable) != anisoFilter)
			{
				if(anisoFilter)
				{
					QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
				}
				else if(overallQuality < 2)
				{
					QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
				}
				else
				{
					QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
				}
			}
		}
	}
	
	void StartLoading()
	{
		StartCoroutine(LoadGameScene());
	}
	
	void Start()
	{
		// Invoke finds StartLoading by name after 0.1 seconds, so renaming that method stops the
		// load.
		Invoke("StartLoading", 0.1f);
	}
	
	IEnumerator LoadGameScene()
	{
		async = Application.LoadLevelAsync ("Loading");
		while(!async.isDone)
		{
			yield return null;
		}
		yield return async;
	}
}

/*
 * Static ad facade for the game: it keeps a remove-ads flag and a capped reward counter in
 * PlayerPrefs and forwards banner, interstitial, video and rewarded requests to TGHeyZap. The
 * scene instance only starts the network in Awake, survives scene loads, and seeds the reward
 * counter once in Start. TGHeyZap's listeners call PauseGame when an ad shows, and
 * InterstitialFinished or RewardedFinished when it hides, fails or is clicked; those restore time
 * scale and audio. A completed rewarded ad also raises onRewardedFinish. Banner, interstitial and
 * video requests are dropped once remove-ads is bought, but rewarded requests are not.
 */
using UnityEngine;

public class PelroVex : MonoBehaviour
{
    private static string REWARDED_COUNT = "REWARDED_COUNT";
    private static string REWARDED_INITIALIZED = "REWARDED_INITIALIZED";

    /// <summary>
    /// Serves as both the first-run seed and the upper clamp for the reward counter; the lower
    /// clamp is 0.
    /// </summary>
    private static int REWARDED_START_COUNT = 10;
    private static int REWARDED_MAX_COUNT = 10;

    /// <summary>
    /// Raised only from RewardedFinished(true), after the game has been resumed; subscribers grant
    /// the reward.
    /// </summary>
    public static event System.Action onRewardedFinish;
    private static string REMOVE_ADS_PURCHASED = "REMOVE_ADS_PURCHASED";

    public enum AdType : int
    {
        EMPTY_ADTYPE = 0,
        GROUP_BANNER = 1,
        GROUP_INTERSTITIAL = 2,
        GROUP_REWARDED = 3
    }

    public enum NetworkType : int 
    {
        EMPTY_NETWORK = 0,

        ADCOLONY_INTERSTITIAL = 1,
        ADCOLONY_REWARDED = 2,

        ADMOB_BANNER = 3,
        ADMOB_INTERSTITIAL = 4,
        ADMOB_SMART = 5,

        APPLOVIN_BANNER = 6,
        APPLOVIN_INTERSTITIAL = 7,
        APPLOVIN_REWARDED = 8,

        CHARTBOOST_INTERSTITIAL = 9,
        CHARTBOOST_REWARDED = 10,

        HEYZAP_INTERSTITIAL = 11,
        HEYZAP_REWARDED = 12,
        HEYZAP_VIDEO = 13,

        MOPUB_BANNER = 14,
        MOPUB_INTERSTITIAL = 15,

        UNITYADS_REWARDED = 16,
        UNITYADS_VIDEO = 17
    }

    //Create object that can persist between scenes
    void Awake()
    {
        if(ShouldShowAds()) {
            Debug.Log("PelroVex: SHOULD SHOW ADS");
        } else {
            Debug.Log("PelroVex: HIDE ADS");
        }
            
        // Setup is guarded by TGHeyZap.initialized, so a second PelroVex instance does not start
        // the network twice; the banner stays hidden until ShowBanner asks for it.
        TGHeyZap.Setup();
        TGHeyZap.HideAds();
        DontDestroyOnLoad(gameObject);
               
    }

    public static void PurchaseRemoveAds()
    {
        PlayerPrefs.SetInt(REMOVE_ADS_PURCHASED, 1);
        PlayerPrefs.Save();
        HideBanner();
    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so ads show until PurchaseRemoveAds stores 1.
    /// </summary>
    public static bool ShouldShowAds() 
    {
        if(PlayerPrefs.GetInt(REMOVE_ADS_PURCHASED) == 1) {
            return false;
        }

        return true;
    }

    public static float GetBannerHeight()
    {
        return TGHeyZap.GetBannerHeight();
    }

    /// <summary>
    /// Time and audio are restored whether or not the reward was earned; the null check skips
    /// raising the event when nobody subscribed.
    /// </summary>
    public static void RewardedFinished(bool earnedRewarded)
    {  
        Debug.Log("PelroVex RewardedFinished");
        ResumeGame();
        if(earnedRewarded && PelroVex.onRewardedFinish != null) {
            Debug.Log("PelroVex CALLING DELEGATE --> onRewardedFinished");
            PelroVex.onRewardedFinish();
        }
    }

    public static void InterstitialFinished() 
    {     
        Debug.Log("PelroVex InterstitialFinished()");
        ResumeGame();
    }

    public static void HideBanner()
    {        
        Debug.Log("PelroVex HideBanner()"); 
        TGHeyZap.HideAds();
    }

    public static void ShowBanner()
    {   
        Debug.Log("PelroVex ShowBanner()");
       
        if(ShouldShowAds()) {
            TGHeyZap.ShowAds();
        }
    }

    //Special ad format that provides rewards such as coins or power-ups in exchange for watching a video.
    public static void ShowRewarded()
    {   
        Debug.Log("PelroVex ShowRewarded()");
        if(TGHeyZap.isReadyRewarded()) {
            TGHeyZap.ShowRewarded(); 
        } 
    }

    public static void ShowInterstitial()
    {      
        // The counter persists across sessions and starts at 0 when the key is missing.
        int interstitialCount = PlayerPrefs.GetInt("PELROVEX_INTERSTITIAL_COUNT");
        
        interstitialCount += 1;

        PlayerPrefs.SetInt("PELROVEX_INTERSTITIAL_COUNT", interstitialCount);
        PlayerPrefs.Save();
        
        // Odd counts are skipped, so only even calls show ads: counts 2, 4 and 6 show an
        // interstitial, and 8 resets the counter to 1 and plays a video, so the next call becomes
        // 2. After the first eight calls, this repeats every seven calls as three interstitials
        // and one video.
        if(interstitialCount == 1 || interstitialCount % 2 != 0) {
          return;  
        }
      
        // The counter is reset before ShowVideo runs, so the cycle restarts even if no video is
        // ready or ads were removed; ShowVideo does its own remove-ads check.
        if(interstitialCount > 6) {
            PlayerPrefs.SetInt("PELROVEX_INTERSTITIAL_COUNT", 1);
            PlayerPrefs.Save();
            PelroVex.ShowVideo();
            return;
        }


        Debug.Log("PelroVex ShowInterstitial()");
        if(ShouldShowAds()) {        
            if(TGHeyZap.isReadyInterstitial()) {
                TGHeyZap.ShowInterstitial();
            }
        } 
    }

    //Determine video readiness before attempting to show ad with code block above.
    public static void ShowVideo()
    {          
        Debug.Log("PelroVex ShowVideo()");
        if(ShouldShowAds())  {
            if(TGHeyZap.isReadyVideo()) {
                TGHeyZap.ShowVideo();     
            }
        } 
    }

    /// <summary>
    /// These report TGHeyZap's cached flags, which its listeners update from ad states instead of
    /// querying the network on each call.
    /// </summary>
    public static bool isReadyBanner() {
        return TGHeyZap.isReadyBanner();
    }

    public static bool isReadyRewarded() {
        return TGHeyZap.isReadyRewarded();
    }

    public static bool isReadyInterstitial() {
        return TGHeyZap.isReadyInterstitial();
    }

    public static bool isReadyVideo() {
        return TGHeyZap.isReadyVideo();
    }

    /// <summary>
    /// Stops time-scaled updates and all audio while an ad is on screen; ResumeGame undoes both.
    /// </summary>
    public static void PauseGame() 
    {
        Time.timeScale = 0;
        AudioListener.pause = true; 
    }

    public static void ResumeGame() 
    {
        Time.timeScale = 1;
        AudioListener.pause = false; 
        Debug.Log("PelroVex ResumeGame() ShowBanner");
    }

    /// <summary>
    /// Clamps to 0..10, so SetRewardCount(15) stores 10 and SetRewardCount(-3) stores 0.
    /// </summary>
    public static void SetRewardCount(int qtd)
    {
        if(qtd > REWARDED_MAX_COUNT) {
            qtd = REWARDED_MAX_COUNT;
        }

        if(qtd < 0) {
            qtd = 0;
        }

        PlayerPrefs.SetInt(REWARDED_COUNT, qtd);
        PlayerPrefs.Save();            
    }

    public static int GetRewardCount()
    {

        return PlayerPrefs.GetInt(REWARDED_COUNT);

    }

    /// <summary>
    /// Adds to the stored count and clamps the sum: with 7 stored, AddRewardCount(5) stores 10 and
    /// AddRewardCount(-9) stores 0.
    /// </summary>
    public static void AddRewardCount(int qtd)
    {
        int newQtd = GetRewardCount() + qtd;

        if(newQtd > REWARDED_MAX_COUNT) {
            newQtd = REWARDED_MAX_COUNT;
        }

        if(newQtd < 0) {
            newQtd = 0;
        }

        PlayerPrefs.SetInt(REWARDED_COUNT, newQtd);
        PlayerPrefs.Save(); 

    }

    /// <summary>
    /// Adding the maximum reaches the cap from any stored count of 0 or more.
    /// </summary>
    public static void SetRewardToMax()
    {
        AddRewardCount(REWARDED_MAX_COUNT);
    }

    /// <summary>
    /// The flag is set before SetRewardCount, so its PlayerPrefs.Save persists both keys together;
    /// later launches skip the seeding and keep the player's count.
    /// </summary>
    void Start()
    {
        if(PlayerPrefs.GetInt(REWARDED_INITIALIZED) == 0) {
           PlayerPrefs.SetInt(REWARDED_INITIALIZED, 1);
           SetRewardCount(REWARDED_START_COUNT);
        }       
    }



}

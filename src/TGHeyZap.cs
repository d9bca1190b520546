using UnityEngine;

using Heyzap;


/// <summary>
/// Persistent listener object and static state for the Heyzap mediation SDK. All readiness flags
/// start false and change only from SDK listener callbacks.
/// </summary>
public class TGHeyZap : MonoBehaviour
{
    public static bool initialized = false;

    private static bool _isReadyBanner = false;
    private static bool _isReadyInterstitial = false;
    private static bool _isReadyRewarded = false;
    private static bool _isReadyVideo = false;

    private static bool _shouldShowBanner = false;

//Imported listeners
    private static HZBannerAd.AdDisplayListener bannerListener;
    private static HZVideoAd.AdDisplayListener videoListener;
    private static HZInterstitialAd.AdDisplayListener interstitialListener;
    private static HZIncentivizedAd.AdDisplayListener rewardedListener;
    
    /// <summary>
    /// Runs once per process because of the initialized guard. A second call does nothing, so no
    /// duplicate listener object or duplicate fetches are created.
    /// </summary>
    public static void Setup()
    {   
        if(!initialized) {
            Debug.Log("PelroVex TGHeyZap = SETUP");
            initialized = true;
            // The SDK must be started before the listener object is created and any fetch is made.
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS); 

            // The component's Awake registers the display listeners, so listeners exist before the
            // first fetch result arrives.
            GameObject TGHeyZap = new GameObject("TGHeyZapListener");
            DontDestroyOnLoad(TGHeyZap);
            
            TGHeyZap.AddComponent<TGHeyZap>();

            // Preloads one of each full-screen format. A format reports ready only after its
            // listener receives "available".
            SetupVideo();
            SetupInterstitial();
            SetupRewarded();
            // Runs a show followed by a hide, so Setup ends with the banner hidden and
            // _shouldShowBanner false.
            ShowAds();
            HideAds();

        }  
     
    }

    public static void SetupVideo()
    {    
       HZVideoAd.Fetch();
    }

    public static void SetupInterstitial()
    {         
       HZInterstitialAd.Fetch();
    }

    public static void SetupRewarded()
    {         
       HZIncentivizedAd.Fetch();
    }

    void Awake()
    {
        SetInterstitialListeners();
        SetRewardedListeners();
        SetVideoListeners();
        SetAdListeners();
    }

//Show a banner
    public static void ShowAds()
    {          
        Debug.Log("TGHeyZap ShowAds()");
        // Drops any existing banner before a new one is shown at the top.
        HZBannerAd.Destroy();
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = HZBannerShowOptions.POSITION_TOP });
        _shouldShowBanner = true;
    }

//Hide the banner
    public static void HideAds()
    {    
            Debug.Log("TGHeyZap HideAds()");      
            HZBannerAd.Hide();
            _shouldShowBanner = false;  
      
    }

    /// <summary>
    /// Returns 0 when the SDK reports no current banner dimensions.
    /// </summary>
    public static float GetBannerHeight()
    {
        Rect rect = new Rect(0f, 0f, 0f, 0f);
        if(HZBannerAd.GetCurrentBannerDimensions(out rect))
        {
            return rect.height;
        }

        return 0f;
    }


    /// <summary>
    /// Maps banner states onto _isReadyBanner: "show" and "available" set it, and "failed" and
    /// "fetch_failed" clear it. It then reapplies the visibility recorded in _shouldShowBanner.
    /// </summary>
    public void SetAdListeners()
    {
       
       // The listener is any public delegate of type (string adState, string adTag)
       // Declares the listener variable and assigns an anonymous method to it   
        HZBannerAd.AdDisplayListener listener = delegate(string adState, string adTag) {
            Debug.Log ("PelroVex TGHeyZap Banner Listener | adState: " + adState + " | adTag: " + adTag);
            if (adState.Equals("show")) {
              _isReadyBanner = true;
            }
            if (adState.Equals("hide")) {
              // HZBannerAd ad is hidden. Only sent when the banner is no longer on the screen.
            }
            if (adState.Equals ("click")) {
              // HZBannerAd ad was clicked.
            }
            if (adState.Equals ("failed")) {
              // HZBannerAd ad failed to show.
              _isReadyBanner = false;
            }
            if (adState.Equals ("available")) {
              // HZBannerAd ad is available to show.
              _isReadyBanner = true;
            }
            if (adState.Equals ("fetch_failed")) {
              // HZBannerAd ad failed to load.
              _isReadyBanner = false;
            }
            if (adState.Equals ("audio_starting")) {
            }
            if (adState.Equals ("audio_finished")) {
            }

        };


        HZBannerAd.SetDisplayListener(listener);  

        if(!_shouldShowBanner) {
            HideAds();
        }  else {
            if(_isReadyBanner && _isReadyBanner) {
                ShowAds();
            }
        }
    }


    /// <summary>
    /// Each "show" immediately fetches the next video, so readiness is false from display until the
    /// next "available". Every end state ("hide", "click", "failed") resumes the game through
    /// InterstitialFinished.
    /// </summary>
    public void SetVideoListeners()
    {
       
       // The listener is any public delegate of type (string adState, string adTag)
       // Declares the listener variable and assigns an anonymous method to it   
        HZVideoAd.AdDisplayListener listener = delegate(string adState, string adTag) {
            Debug.Log ("PelroVex TGHeyZap Video Listener | adState: " + adState + " | adTag: " + adTag);

            if (adState.Equals("show")) {
                _isReadyVideo = false;
                HZVideoAd.Fetch();
                PelroVex.PauseGame();
            }
            if (adState.Equals("hide")) {
                PelroVex.InterstitialFinished();
            }
            if (adState.Equals ("click")) {
                PelroVex.InterstitialFinished();
            }
            if (adState.Equals ("failed")) {
                _isReadyVideo = false;
                PelroVex.InterstitialFinished();
            }
            if (adState.Equals ("available")) {
                _isReadyVideo = true;
            }
            // A failed load only clears readiness: it may come while the video is still shown,
            // and the video's own end resumes the game.
            if (adState.Equals ("fetch_failed")) {
                _isReadyVideo = false;
            }
            // Audio pause follows the ad's own audio, separately from the PauseGame and ResumeGame
            // pair.
            if (adState.Equals ("audio_starting")) {
                AudioListener.pause = true;
            }
            if (adState.Equals ("audio_finished")) {
                AudioListener.pause = false;
            }

        };


        HZVideoAd.SetDisplayListener(listener);
    }

    /// <summary>
    /// Uses the same state handling as the video listener, applied to the interstitial flag and
    /// fetch.
    /// </summary>
    public void SetInterstitialListeners()
    {
       
       // The listener is any public delegate of type (string adState, string adTag)
       // Declares the listener variable and assigns an anonymous method to it   
        HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
            Debug.Log ("PelroVex TGHeyZap Interstitial Listener | adState: " + adState + " | adTag: " + adTag);

            if (adState.Equals("show")) {
                _isReadyInterstitial = false;
                HZInterstitialAd.Fetch();
                PelroVex.PauseGame();
            }
            if (adState.Equals("hide")) {
                PelroVex.InterstitialFinished();
            }
            if (adState.Equals ("click")) {
                PelroVex.InterstitialFinished();
            }
            if (adState.Equals ("failed")) {
                _isReadyInterstitial = false;
                PelroVex.InterstitialFinished();
            }
            if (adState.Equals ("available")) {
                _isReadyInterstitial = true;
            }
            if (adState.Equals ("fetch_failed")) {
                _isReadyInterstitial = false;
            }
            if (adState.Equals ("audio_starting")) {
                AudioListener.pause = true;
            }
            if (adState.Equals ("audio_finished")) {
                AudioListener.pause = false;
            }

        };


        HZInterstitialAd.SetDisplayListener(listener);
    }


    /// <summary>
    /// The reward is granted only on "incentivized_result_complete". Every other end state reports
    /// false, and RewardedFinished resumes the game each time, so it may run more than once per ad.
    /// </summary>
    public void SetRewardedListeners()
    {
       
       // The listener is any public delegate of type (string adState, string adTag)
       // Declares the listener variable and assigns an anonymous method to it   
        HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
            Debug.Log ("PelroVex TGHeyZap Rewarded Listener | adState: " + adState + " | adTag: " + adTag);
            if (adState.Equals("show"))
            {
                _isReadyRewarded = false;
                HZIncentivizedAd.Fetch();
                PelroVex.PauseGame();
            }
            if (adState.Equals("hide"))
            {
                PelroVex.RewardedFinished(false);
            }
            if (adState.Equals ("click"))
            {
                PelroVex.RewardedFinished(false);
            }
            if (adState.Equals ("failed"))
            {
                PelroVex.RewardedFinished(false);
            }
            if (adState.Equals ("available"))
            {
                _isReadyRewarded = true;
            }
            if (adState.Equals ("fetch_failed"))
            {
                _isReadyRewarded = false;
            }
            if (adState.Equals ("incentivized_result_complete")) {
                PelroVex.RewardedFinished(true);
            }
            if (adState.Equals ("incentivized_result_incomplete")) {
                PelroVex.RewardedFinished(false);
            }

        };


        HZIncentivizedAd.SetDisplayListener(listener);
    }

    public static bool isReadyBanner() {
        return _isReadyBanner;
    }

    public static bool isReadyInterstitial() {
        return _isReadyInterstitial;
    }

    public static bool isReadyRewarded() {
        return _isReadyRewarded;
    }

    public static bool isReadyVideo() {
        return _isReadyVideo;
    }


    /// <summary>
    /// Shows without checking readiness. The PelroVex callers check it first.
    /// </summary>
    public static void ShowInterstitial()
    {   
        Debug.Log("TGHeyZap - ShowInterstitial");
        HZInterstitialAd.Show();  
    }

    //A special ad format that provides rewards such as coins or power-ups in exchange for watching a video.
    public static void ShowRewarded()
    {   
        Debug.Log("TGHeyZap - ShowRewarded");
        HZIncentivizedAd.Show();
    }

    //Video ads don't reward users in exchange for completing the ad. They simply request and display the entire video. The ad might finish in 30 seconds or may be over two minutes long.
    //SHOW A VIDEO
    public static void ShowVideo()
    {   
        Debug.Log("TGHeyZap - ShowVideo");
        HZVideoAd.Show();
    }


}

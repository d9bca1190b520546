/*
 * Debug component that shows one checkmark per ad kind and forwards button presses to PelroVex.
 */
using UnityEngine;
using UnityEngine.UI;

public class PelroVexTest : MonoBehaviour
{
    public GameObject bannerCheckmark;
    public GameObject interstitialCheckmark;
    public GameObject videoCheckmark;
    public GameObject rewardedCheckmark;
    public RectTransform bannerPanel;

    // Use this for initialization
    void Start()
    {
        // Polls readiness once per second from the first frame, because TGHeyZap only exposes
        // cached flags and has no change event.
        InvokeRepeating("UpdateCheckmarks", 0, 1.0f);
    }

    void UpdateCheckmarks()
    {
        bannerCheckmark.SetActive(PelroVex.isReadyBanner());
        interstitialCheckmark.SetActive(PelroVex.isReadyInterstitial());
        videoCheckmark.SetActive(PelroVex.isReadyVideo());
        rewardedCheckmark.SetActive(PelroVex.isReadyRewarded());
    }

    public void ShowBanner()
    {
        Debug.Log("PelroVexTest ShowBanner() ShowBanner");
        PelroVex.ShowBanner();
        // Logs 0 when TGHeyZap cannot read the current banner dimensions.
        Debug.Log(PelroVex.GetBannerHeight());
    }

    public void ShowInterstitial()
    {
        PelroVex.ShowInterstitial();
    }

    public void ShowVideo()
    {
        PelroVex.ShowVideo();
    }

    public void ShowRewarded()
    {
        PelroVex.ShowRewarded();
    }
}

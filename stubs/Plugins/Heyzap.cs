// Stand-in for the Heyzap ads SDK: a plain ad service that has an ad unless noFill is set. Fetch reports "available"
// ("fetch_failed" with noFill), Show reports "show" (then "incentivized_result_complete" for rewarded ads) and "hide"; the banner
// reports "show" and "hide". Nothing is shown or downloaded; callbacks run at once.
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: started (publisher " + publisherId + ", options " + options + ")");
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite opened");
        }

        // The stand-in's side, not the SDK's: while set, the networks have no ad to fill and every fetch fails.
        public static bool noFill;
    }

    // The state that the three full-screen formats share.
    class HZAdFormat
    {
        public System.Action<string, string> listener;
        public bool available;
        bool incentivized;

        public HZAdFormat(bool incentivized) { this.incentivized = incentivized; }

        void Report(string adState)
        {
            if (listener != null) listener(adState, "default");
        }

        public void Fetch()
        {
            if (HeyzapAds.noFill) { Report("fetch_failed"); return; }
            available = true;
            Report("available");
        }

        public void Show()
        {
            if (!available) { Report("failed"); return; }
            available = false;
            Report("show");
            if (incentivized) Report("incentivized_result_complete");
            Report("hide");
        }
    }

    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static HZAdFormat format = new HZAdFormat(false);

        public static void SetDisplayListener(AdDisplayListener listener) { format.listener = listener == null ? null : new System.Action<string, string>(listener); }
        public static void Fetch() { format.Fetch(); }
        public static void Show() { format.Show(); }
    }

    public class HZVideoAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static HZAdFormat format = new HZAdFormat(false);

        public static void SetDisplayListener(AdDisplayListener listener) { format.listener = listener == null ? null : new System.Action<string, string>(listener); }
        public static void Fetch() { format.Fetch(); }
        public static void Show() { format.Show(); }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static HZAdFormat format = new HZAdFormat(true);

        public static void SetDisplayListener(AdDisplayListener listener) { format.listener = listener == null ? null : new System.Action<string, string>(listener); }
        public static void Fetch() { format.Fetch(); }
        public static void Show() { format.Show(); }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public const string POSITION_BOTTOM = "bottom";
        public string Position = POSITION_BOTTOM;
    }

    public class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;
        static bool shown;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            shown = true;
            if (listener != null) listener("show", "default");
        }

        public static void Hide()
        {
            if (!shown) return;
            shown = false;
            if (listener != null) listener("hide", "default");
        }

        public static void Destroy() { shown = false; }

        // A standard 320x50 banner while one is shown.
        public static bool GetCurrentBannerDimensions(out Rect rect)
        {
            rect = shown ? new Rect(0f, 0f, 320f, 50f) : new Rect(0f, 0f, 0f, 0f);
            return shown;
        }
    }
}

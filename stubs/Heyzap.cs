// Stand-in for the Heyzap ad SDK (an ad service; no ads are served). A fetch makes an ad of that kind ready;
// showing uses it up. Every action prints one line "[ads] ...".
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1;

        public static void Start(string publisherId, int flags) { Console.WriteLine("[ads] started for publisher " + publisherId); }

        public static void ShowMediationTestSuite() { Console.WriteLine("[ads] mediation test suite shown"); }
    }

    public static class HZInterstitialAd
    {
        static bool ready;

        public static void Fetch()
        {
            ready = true;
            Console.WriteLine("[ads] interstitial fetched");
        }

        public static bool IsAvailable() { return ready; }

        public static void Show()
        {
            Console.WriteLine(ready ? "[ads] interstitial shown" : "[ads] no interstitial ready");
            ready = false;
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static bool ready;
        static AdDisplayListener listener = delegate { };

        public static void Fetch()
        {
            ready = true;
            Console.WriteLine("[ads] rewarded video fetched");
        }

        public static bool IsAvailable() { return ready; }

        public static bool isAvailable() { return ready; }

        public static void setDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        /// <summary>A ready video plays to its end: "show", "incentivized_result_complete", "hide"; else "failed".</summary>
        public static void Show()
        {
            if (!ready)
            {
                Console.WriteLine("[ads] no rewarded video ready");
                listener("failed", "");
                return;
            }
            ready = false;
            Console.WriteLine("[ads] rewarded video shown to its end");
            listener("show", "");
            listener("incentivized_result_complete", "");
            listener("hide", "");
        }
    }

    public static class HZVideoAd
    {
        /// <summary>The game never fetches plain video ads, so none is ready.</summary>
        public static bool isAvailable() { return false; }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";

        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Console.WriteLine("[ads] banner shown at the " + options.Position); }

        public static void Hide() { Console.WriteLine("[ads] banner hidden"); }
    }
}

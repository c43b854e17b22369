// Stand-in for the Heyzap ad SDK (ad service): fetched ads are available; showing one reports to
// its display listener over the next frames what a real ad reports. A banner shown or hidden and an
// interstitial shown each log a line.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags)
        {
        }

        // Engine hook: clears every ad's static state.
        internal static void Reset()
        {
            HZIncentivizedAd.Reset();
            HZInterstitialAd.Reset();
            HZVideoAd.Reset();
            HZBannerAd.Reset();
        }
    }

    public class HZShowOptions
    {
        public string Tag { get; set; }
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
        public string IncentivizedInfo { get; set; }
    }

    public class HZBannerShowOptions : HZShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";

        public string Position { get; set; }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static bool fetched;
        private static AdDisplayListener listener;

        // Set by a test: the network has no rewarded ad to give, however often it is fetched.
        internal static bool noFill;

        public static void Fetch()
        {
            fetched = true;
        }

        public static bool IsAvailable()
        {
            return fetched && !noFill;
        }

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        // An ad with sound, watched to the end: one report a frame.
        public static void ShowWithOptions(HZIncentivizedShowOptions options)
        {
            string[] states = { "show", "audio_starting", "audio_finished", "incentivized_result_complete", "hide" };
            for (int i = 0; i < states.Length; i++)
            {
                string state = states[i];
                Engine.Later(i + 1, delegate ()
                {
                    if (listener != null)
                    {
                        listener(state, options.Tag);
                    }
                });
            }
        }

        internal static void Reset()
        {
            fetched = false;
            noFill = false;
            listener = null;
        }
    }

    public static class HZInterstitialAd
    {
        private static bool fetched;

        public static void Fetch()
        {
            fetched = true;
        }

        public static bool IsAvailable()
        {
            return fetched;
        }

        public static void ShowWithOptions(HZShowOptions options)
        {
            Engine.Later(1, delegate () { Debug.Log("HZInterstitialAd:show " + options.Tag); });
            Engine.Later(2, delegate () { Debug.Log("HZInterstitialAd:hide " + options.Tag); });
        }

        internal static void Reset()
        {
            fetched = false;
        }
    }

    public static class HZVideoAd
    {
        private static bool fetched;

        public static void Fetch()
        {
            fetched = true;
        }

        public static bool IsAvailable()
        {
            return fetched;
        }

        public static void ShowWithOptions(HZShowOptions options)
        {
            Engine.Later(1, delegate () { Debug.Log("HZVideoAd:show " + options.Tag); });
            Engine.Later(2, delegate () { Debug.Log("HZVideoAd:hide " + options.Tag); });
        }

        internal static void Reset()
        {
            fetched = false;
        }
    }

    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static AdDisplayListener listener;

        // Whether a banner is on the screen: it shows once loaded, on the next frame, until Hide.
        internal static bool shown;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Engine.Later(1, delegate ()
            {
                shown = true;
                Debug.Log("HZBannerAd:show " + options.Position);
                if (listener != null)
                {
                    listener("loaded", options.Tag);
                }
            });
        }

        public static void Hide()
        {
            Debug.Log("HZBannerAd:hide");
            shown = false;
        }

        internal static void Reset()
        {
            shown = false;
            listener = null;
        }
    }
}

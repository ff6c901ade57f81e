// Stand-in for the Heyzap SDK, which can't be had here: test-ad mode, no server. Once started
// with a publisher id, a fetched format is available; a show uses it up, and the player closes it
// on the next frame. Each show and close writes one Debug.Log line naming the format, the
// publisher id and the position.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        static string publisherId;
        static readonly HashSet<string> available = new HashSet<string>();

        static HeyzapAds()
        {
            Host.Resetting += () =>
            {
                publisherId = null;
                available.Clear();
            };
        }

        public static void Start(string publisherId, int flags)
        {
            if (string.IsNullOrEmpty(publisherId))
                Debug.Log("Heyzap failed to start: no publisher id");
            else
                HeyzapAds.publisherId = publisherId;
        }

        internal static void Fetch(string format)
        {
            if (publisherId == null)
                Debug.Log("Heyzap " + format + " failed to fetch: Heyzap is not started");
            else
                available.Add(format);
        }

        internal static bool IsAvailable(string format) => available.Contains(format);

        internal static void Show(string format)
        {
            if (!available.Remove(format))
                return;
            Debug.Log("Heyzap " + format + " " + publisherId + " shown at full screen");
            string shownFor = publisherId;
            Host.NextFrame(() => Debug.Log("Heyzap " + format + " " + shownFor + " closed at full screen"));
        }
    }

    public static class HZInterstitialAd
    {
        public static void Fetch() => HeyzapAds.Fetch("interstitial");
        public static void Show() => HeyzapAds.Show("interstitial");
    }

    public static class HZIncentivizedAd
    {
        public static void Fetch() => HeyzapAds.Fetch("incentivized");
        public static bool IsAvailable() => HeyzapAds.IsAvailable("incentivized");
        public static void Show() => HeyzapAds.Show("incentivized");
    }
}

// Stand-in for the StartApp SDK, which can't be had here: test-ad mode, no server, no id in the
// code. A load fills once init ran; showAd shows what was loaded last, which the player closes on
// the next frame, and a rewarded video completes (the video listener) when it closes. Each show,
// close and banner removal writes one Debug.Log line naming the format and the position.
using System.Collections.Generic;
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public interface AdEventListener
        {
            void onReceiveAd();
            void onFailedToReceiveAd();
        }

        public interface AdDisplayListener
        {
            void adHidden();
            void adDisplayed();
            void adClicked();
        }

        public interface VideoListener
        {
            void onVideoCompleted();
        }

        public enum AdMode { AUTOMATIC, REWARDED_VIDEO }
        public enum BannerType { STANDARD, THREED, AUTOMATIC }
        public enum BannerPosition { TOP, BOTTOM }

        static bool initialized;
        static AdMode? loaded;
        static VideoListener videoListener;
        static readonly Dictionary<BannerPosition, BannerType> banners = new Dictionary<BannerPosition, BannerType>();

        static StartAppWrapper()
        {
            Host.Resetting += () =>
            {
                initialized = false;
                loaded = null;
                videoListener = null;
                banners.Clear();
            };
        }

        static void Log(object format, string what, object position) => Debug.Log("StartApp " + format + " " + what + " at " + position);

        public static void init() => initialized = true;

        public static void setVideoListener(VideoListener listener) => videoListener = listener;

        public static void loadAd() => loadAd(AdMode.AUTOMATIC, null);

        public static void loadAd(AdMode mode, AdEventListener listener)
        {
            if (!initialized)
            {
                Debug.Log("StartApp " + mode + " failed to load: init was not called");
                listener?.onFailedToReceiveAd();
                return;
            }
            loaded = mode;
            listener?.onReceiveAd();
        }

        public static void showAd() => showAd(null);

        public static void showAd(AdDisplayListener listener)
        {
            if (loaded == null)
                return;
            AdMode mode = loaded.Value;
            loaded = null;
            Log(mode, "shown", "full screen");
            listener?.adDisplayed();
            Host.NextFrame(() =>
            {
                Log(mode, "closed", "full screen");
                listener?.adHidden();
                if (mode == AdMode.REWARDED_VIDEO)
                    videoListener?.onVideoCompleted();
            });
        }

        public static void showSplash()
        {
            if (!initialized)
                return;
            Log("splash", "shown", "full screen");
            Host.NextFrame(() => Log("splash", "closed", "full screen"));
        }

        public static void addBanner(BannerType type, BannerPosition position)
        {
            if (!initialized)
                return;
            banners[position] = type;
            Log(type + " banner", "shown", position);
        }

        public static void removeBanner(BannerPosition position)
        {
            if (banners.Remove(position, out BannerType type))
                Log(type + " banner", "removed", position);
        }
    }
}

// Stand-in for Facebook's Audience Network SDK, which can't be had here: test-ad mode, no server.
// A placement id that is set fills and an empty one fails with an error string; a load answers
// at once; an interstitial that is shown is closed by the player on the next frame. A native ad
// carries the test ad's texts, and its images arrive a frame later as blank sprites. Each show,
// close and dispose writes one Debug.Log line naming the format, the placement id and the position.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public static class AdSettings
    {
        public static void AddTestDevice(string deviceIdHash) { }
    }

    namespace Utility
    {
        public static class AdUtility
        {
            public static double height() => Screen.height;
        }
    }

    // What every Audience Network format shares: its placement, the fill rule and Dispose.
    // An ad converts to true until it is disposed.
    public abstract class AudienceAd
    {
        readonly string format;
        protected readonly string placementId;
        bool disposed;
        object shownAt = "no place (never shown)";

        protected AudienceAd(string format, string placementId)
        {
            this.format = format;
            this.placementId = placementId;
        }

        public static implicit operator bool(AudienceAd ad) => ad is object && !ad.disposed;

        protected void Log(string what, object position)
        {
            shownAt = position;
            Debug.Log("Facebook " + format + " " + placementId + " " + what + " at " + position);
        }

        protected bool Fills(Action<string> didFailWithError)
        {
            if (!string.IsNullOrEmpty(placementId))
                return true;
            didFailWithError?.Invoke("No fill: the " + format + " has no placement id");
            return false;
        }

        public void Register(GameObject gameObject) { }

        public void Dispose()
        {
            disposed = true;
            Log("disposed", shownAt);
        }
    }

    public class InterstitialAd : AudienceAd
    {
        bool loaded;
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, InterstitialAdDidClose;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) : base("interstitial", placementId) { }

        public void LoadAd()
        {
            loaded = Fills(InterstitialAdDidFailWithError);
            if (loaded)
                InterstitialAdDidLoad?.Invoke();
        }

        public bool Show()
        {
            if (!loaded || !this)
                return false;
            loaded = false;
            Log("shown", "full screen");
            Host.NextFrame(() =>
            {
                Log("closed", "full screen");
                InterstitialAdDidClose?.Invoke();
            });
            return true;
        }
    }

    public class AdView : AudienceAd
    {
        public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public Action<string> AdViewDidFailWithError;

        public AdView(string placementId, AdSize size) : base("banner", placementId) { }

        public void LoadAd()
        {
            if (Fills(AdViewDidFailWithError))
                AdViewDidLoad?.Invoke();
        }

        public bool Show(double y)
        {
            Log("shown", "y " + y);
            return true;
        }
    }

    public class NativeAd : AudienceAd
    {
        public Action NativeAdDidLoad, NativeAdWillLogImpression, NativeAdDidClick;
        public Action<string> NativeAdDidFailWithError;
        public string Title { get; private set; }
        public string SocialContext { get; private set; }
        public string CallToAction { get; private set; }
        public string IconImageURL { get; private set; }
        public string CoverImageURL { get; private set; }
        public Sprite IconImage { get; private set; }
        public Sprite CoverImage { get; private set; }

        public NativeAd(string placementId) : base("native", placementId) { }

        public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons) { }

        public void LoadAd()
        {
            if (!Fills(NativeAdDidFailWithError))
                return;
            Title = "Test ad for " + placementId;
            SocialContext = "Test ad";
            CallToAction = "Install now";
            IconImageURL = "test-ad://" + placementId + "/icon";
            CoverImageURL = "test-ad://" + placementId + "/cover";
            NativeAdDidLoad?.Invoke();
        }

        public IEnumerator LoadIconImage(string url)
        {
            yield return null;
            IconImage = new Sprite(url);
        }

        public IEnumerator LoadCoverImage(string url)
        {
            yield return null;
            CoverImage = new Sprite(url);
        }
    }
}

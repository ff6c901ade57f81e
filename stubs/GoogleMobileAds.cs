// Stand-in for the Google Mobile Ads (AdMob) SDK, which can't be had here: test-ad mode, no
// server. An ad unit id that is set fills and an empty one fails to load; a load answers at once;
// a full-screen ad is closed by the player on the next frame. Each show, hide, close and destroy
// writes one Debug.Log line naming the format, the ad unit id and the position.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }

    public enum AdPosition { Top, Bottom, BottomLeft, BottomRight }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool childDirected) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    // One piece of code for every AdMob format: banners and native views show as they load,
    // interstitials and rewarded videos when Show is called.
    public abstract class AdMobAd
    {
        readonly string format;
        readonly object position;
        protected string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected AdMobAd(string format, string adUnitId, object position)
        {
            this.format = format;
            this.adUnitId = adUnitId;
            this.position = position;
        }

        void Log(string what) => Debug.Log("AdMob " + format + " " + adUnitId + " " + what + " at " + position);

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (!loaded)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: the " + format + " has no ad unit id" });
                return;
            }
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
            if (position is AdPosition)
                Log("shown");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Log("shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Playing();
            Host.NextFrame(() =>
            {
                Log("closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        protected virtual void Playing() { }

        public void Hide() => Log("hidden");

        public void Destroy()
        {
            loaded = false;
            Log("destroyed");
        }
    }

    public class BannerView : AdMobAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base("banner", adUnitId, position) { }
    }

    public class NativeExpressAdView : AdMobAd
    {
        public NativeExpressAdView(string adUnitId, AdSize size, AdPosition position) : base("native express", adUnitId, position) { }
    }

    public class InterstitialAd : AdMobAd
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId, "full screen") { }
    }

    public class RewardBasedVideoAd : AdMobAd
    {
        static RewardBasedVideoAd()
        {
            Host.Resetting += () => Instance = new RewardBasedVideoAd();
        }

        RewardBasedVideoAd() : base("rewarded video", null, "full screen") { }

        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            LoadAd(request);
        }

        protected override void Playing()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 10 });
        }
    }
}

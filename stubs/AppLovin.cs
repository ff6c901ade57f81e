// Stand-in for the AppLovin SDK, which can't be had here: test-ad mode, no server. Once
// initialized with an SDK key, a load fills; a shown ad is used up and closed by the player on the
// next frame. Rewarded events reach the listener object by SendMessage("onAppLovinEventReceived").
// Each show and close writes one Debug.Log line naming the format, the SDK key and the position.
using System;
using UnityEngine;

public static class AppLovin
{
    static string listenerName, sdkKey;
    static bool initialized, interstitialLoaded, rewardedLoaded;

    static AppLovin()
    {
        Host.Resetting += () =>
        {
            listenerName = sdkKey = null;
            initialized = interstitialLoaded = rewardedLoaded = false;
        };
    }

    public static void SetUnityAdListener(string gameObjectName) => listenerName = gameObjectName;

    public static void SetSdkKey(string key) => sdkKey = key;

    public static void InitializeSdk()
    {
        initialized = !string.IsNullOrEmpty(sdkKey);
        if (!initialized)
            Debug.Log("AppLovin failed to initialize: no SDK key");
    }

    static bool Load(string format)
    {
        if (!initialized)
            Debug.Log("AppLovin " + format + " failed to load: the SDK is not initialized");
        return initialized;
    }

    static void Show(string format, Action closed)
    {
        Debug.Log("AppLovin " + format + " " + sdkKey + " shown at full screen");
        Host.NextFrame(() =>
        {
            Debug.Log("AppLovin " + format + " " + sdkKey + " closed at full screen");
            closed?.Invoke();
        });
    }

    static void Send(string ev) => GameObject.Find(listenerName)?.SendMessage("onAppLovinEventReceived", ev);

    public static void PreloadInterstitial() => interstitialLoaded = Load("interstitial");

    public static bool HasPreloadedInterstitial() => interstitialLoaded;

    public static void ShowInterstitial()
    {
        if (!interstitialLoaded)
            return;
        interstitialLoaded = false;
        Show("interstitial", null);
    }

    public static void LoadRewardedInterstitial()
    {
        rewardedLoaded = Load("rewarded video");
        Send(rewardedLoaded ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
    }

    public static bool IsIncentInterstitialReady() => rewardedLoaded;

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedLoaded)
            return;
        rewardedLoaded = false;
        Show("rewarded video", () => Send("HIDDENREWARDED"));
        Send("REWARDAPPROVEDINFO|10|coins");
    }
}

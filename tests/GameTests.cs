/*
 * Tests that drive the ad manager and a small snake game through Game.Start and scene loads, and
 * check the results through captured console output, the active scene index, Application.hasQuit,
 * Time.timeScale and PlayerPrefs. The constructor runs before each test: it resets Host, clears
 * the static level-failed flag and the stored ad type, and sends Console output to a fresh
 * StringWriter. The Start and InGame helpers build scene 0, and for InGame then scene 1, and hand
 * back the AdsManager found there. Many effects, such as closes, reloads and scene changes, are
 * asserted only after a Host.Frame call.
 */
using System;
using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is global: the tests run one at a time, each from the state it sets up.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Holds every console write made after the constructor's SetOut. That includes what Start and
    /// InGame print, so a test's assertions see its whole output.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. Resetting the
    /// static fields here keeps one test's ad type or failed flag from leaking into the next.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
        AdsTypeAndDefaultSetting.islevelFailed = false;
        AdsManager.AdType = null;
        // Console.SetOut swaps the process-wide writer, which is safe here only because the
        // assembly attribute disables parallel tests.
        Console.SetOut(log);
    }

    string Log => log.ToString();
    /// <summary>
    /// Counts lines that contain the text anywhere. For example, two "AdMob interstitial ca shown"
    /// lines give 2, and a longer line holding the same words would also count.
    /// </summary>
    int Count(string line) => Log.Split('\n').Count(l => l.Contains(line));
    /// <summary>
    /// The tests use scene 0 as the start scene, scene 1 as the game, and scene 2 as the one
    /// reached after a level-complete ad.
    /// </summary>
    static int ActiveScene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// FindGameObjectWithTag returns null when nothing carries the tag, so this can be null between
    /// a destroy and a reload.
    /// </summary>
    static GameObject Snake => GameObject.FindGameObjectWithTag("SnakeManager");

    // Scene 0 as the example builds it, after its first frame.
    static AdsManager Start(params string[] ids)
    {
        // Each id is a "Key=value" string naming one network's setting; with no ids, only StartApp
        // shows ads in these tests.
        Game.Start(ids);
        // One frame runs before the manager is looked up, so the objects in scene 0 have had a
        // frame to set themselves up.
        Host.Frame();
        return Object.FindObjectOfType<AdsManager>();
    }

    static AdsManager InGame(params string[] ids)
    {
        AdsManager ads = Start(ids);
        // Loads the game scene and runs one frame. The manager returned is the one from scene 0,
        // which other tests show survives the load.
        SceneManager.LoadScene(1);
        Host.Frame();
        return ads;
    }

    [Fact]
    public void StartStartsTheNetworksAndKeepsOneManager()
    {
        AdsManager ads = Start("UnityAdsGameId=u1", "HeyzapPublisherId=hz", "AppLovinSdkKey=key", "AdmobInterstitialId=ca", "FacebookInterstitialId=fb");
        // Looks for "fail" in any case, anywhere in the log, so every network's start-up must log
        // no failure.
        Assert.DoesNotContain("fail", Log, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("HandleInterstitialLoaded event received", Log);
        Assert.True(HZIncentivizedAd.IsAvailable());
        SceneManager.LoadScene(1);
        Host.Frame();
        Assert.Same(ads, Object.FindObjectOfType<AdsManager>());
        // This uses Unity's bool conversion of Object, which is false once the object has been
        // destroyed.
        Assert.True(ads);
    }

    [Fact]
    public void ASecondManagerDestroysItself()
    {
        AdsManager ads = Start();
        // Reloading scene 0 makes a second manager, and only the first one may remain afterwards.
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.Equal(new Object[] { ads }, Object.FindObjectsOfType(typeof(AdsManager)));
    }

    [Fact]
    public void GameLoadingAdClosingLoadsSceneOne()
    {
        // With only an AdMob interstitial id, the game-loading ad is shown, and its close moves
        // the game to scene 1 within one frame.
        Start("AdmobInterstitialId=ca").ShowGameLoadingAds();
        Host.Frame();
        Assert.Contains("AdMob interstitial ca shown", Log);
        Assert.Equal(1, ActiveScene);
    }

    [Fact]
    public void GameLoadingAdFallsBackToFacebook()
    {
        // With only a Facebook id, the close is logged, but the scene stays at 0.
        Start("FacebookInterstitialId=fb").ShowGameLoadingAds();
        Host.Frame();
        Assert.Contains("Facebook interstitial fb closed", Log);
        Assert.Equal(0, ActiveScene);
    }

    [Theory]
    [InlineData("AdMob interstitial ca closed", "AdmobInterstitialId=ca")]
    [InlineData("Facebook interstitial fb closed", "FacebookInterstitialId=fb")]
    [InlineData("StartApp AUTOMATIC shown")]
    public void BackPressAdThenTheGameQuits(string shown, params string[] ids)
    {
        InGame(ids).ShowBackPressAds(AdsTypeAndDefaultSetting.backPress);
        Host.Frame();
        Assert.Contains(shown, Log);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void PauseCompleteAndQuitAdsFromUnityAds()
    {
        AdsManager ads = InGame("UnityAdsGameId=u1");
        // These three calls run with no frame between them. Pause stops time, level complete loads
        // scene 2 at once, and quit sets hasQuit.
        ads.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelPause);
        Assert.Contains("Unity Ads default placement u1 shown", Log);
        Assert.Equal(0, Time.timeScale);
        ads.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelComplete);
        Assert.Equal(2, ActiveScene);
        ads.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.quit);
        Assert.True(Application.hasQuit);
    }

    [Theory]
    [InlineData("AdMob interstitial ca closed", "AdmobInterstitialId=ca")]
    [InlineData("Facebook interstitial fb closed", "FacebookInterstitialId=fb")]
    [InlineData("Heyzap interstitial hz closed", "HeyzapPublisherId=hz")]
    public void PauseCompleteAndQuitAdFallsBack(string shown, string id)
    {
        // Each row starts with a single network, so the ad comes from the fallback chain for that
        // network alone.
        InGame(id).ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelComplete);
        Host.Frame();
        Assert.Contains(shown, Log);
        Assert.Equal(2, ActiveScene);
    }

    [Fact]
    public void TheStoredAdTypeActsOnce()
    {
        InGame("AdmobInterstitialId=ca").ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelComplete);
        // The ad type is stored in PlayerPrefs before the ad closes. After the close and a second
        // AdsClosedEvent call, the scene is 2 and the key is empty.
        Assert.Equal(AdsTypeAndDefaultSetting.levelComplete, PlayerPrefs.GetString(AdsTypeAndDefaultSetting.playerprefkey));
        Host.Frame();
        AdsTypeAndDefaultSetting.AdsClosedEvent();
        Assert.Equal(2, ActiveScene);
        Assert.Equal("", PlayerPrefs.GetString(AdsTypeAndDefaultSetting.playerprefkey));
    }

    [Fact]
    public void LevelFailedAdsFromHeyzapThenTheLevelRestarts()
    {
        AdsManager ads = InGame("HeyzapPublisherId=hz");
        GameObject snake = Snake;
        ads.ShowLevelFailedAds();
        Host.Frame();
        Assert.Contains("Heyzap incentivized hz shown", Log);
        // Unity's overloaded == treats a destroyed object as null. This checks that the old snake
        // is gone and a new tagged snake exists after one frame.
        Assert.True(snake == null && Snake);
        snake = Snake;
        Host.Frame();
        // The new snake must still exist after one more frame.
        Assert.True(snake);
        // A second level failure in the same run shows Heyzap's interstitial, not the incentivized
        // ad.
        ads.ShowLevelFailedAds();
        Assert.Contains("Heyzap interstitial hz shown", Log);
    }

    [Theory]
    [InlineData("Unity Ads default placement u1 shown", "UnityAdsGameId=u1")]
    [InlineData("AdMob interstitial ca closed", "AdmobInterstitialId=ca")]
    [InlineData("Facebook interstitial fb closed", "FacebookInterstitialId=fb")]
    public void LevelFailedAdFallsBackAndTheLevelRestarts(string shown, string id)
    {
        AdsManager ads = InGame(id);
        GameObject snake = Snake;
        ads.ShowLevelFailedAds();
        Host.Frame();
        Assert.Contains(shown, Log);
        Assert.True(snake == null && Snake);
    }

    [Fact]
    public void AdmobBannerAtTopAndBottomHiddenAndDestroyed()
    {
        AdsManager ads = Start("AdmobBannerId=cb");
        ads.ShowAdmobBannerAtTop();
        ads.ShowAdmobBannerAtBottom();
        ads.HideAdmobBanner();
        ads.DestroyAdmobBanner();
        // Both positions are checked. The top banner is destroyed when the bottom one is shown,
        // and the bottom banner is hidden and then destroyed.
        foreach (string line in new[] { "shown at Top", "destroyed at Top", "shown at Bottom", "hidden at Bottom", "destroyed at Bottom" })
            Assert.Contains("AdMob banner cb " + line, Log);
    }

    [Fact]
    public void AdmobInterstitialShowsAgainAfterItsCloseAndIsDestroyed()
    {
        AdsManager ads = InGame("AdmobInterstitialId=ca");
        ads.ShowAdmobInterstitial();
        // The frame lets the first interstitial close, so the second show call can display it
        // again.
        Host.Frame();
        ads.ShowAdmobInterstitial();
        ads.DestroyInterstitial();
        Assert.Equal(2, Count("AdMob interstitial ca shown"));
        // EndsWith requires the destroy line to be the very last output of the test.
        Assert.EndsWith("AdMob interstitial ca destroyed at full screen\n", Log);
    }

    [Fact]
    public void AdmobNativeExpressAtBottomLeftAndRight()
    {
        AdsManager ads = Start("AdmobNativeExpressIdAtBottomLeft=cl", "AdmobNativeExpressIdAtBottomRight=cr");
        ads.ShowAdmobNativeExpressAdViewAtAtBottomLeft();
        ads.ShowAdmobNativeExpressAdViewAtAtBottomRight();
        ads.HideAdmobNativeExpressAdViewAtBottomLeft();
        ads.DestroyAdmobNativeExpressAtBottomRight();
        Assert.Contains("AdMob native express cl shown at BottomLeft", Log);
        Assert.Contains("AdMob native express cl hidden at BottomLeft", Log);
        Assert.Contains("AdMob native express cr shown at BottomRight", Log);
        Assert.Contains("AdMob native express cr destroyed at BottomRight", Log);
    }

    [Fact]
    public void AdmobRewardedVideoRewardsAndReloadsAfterClose()
    {
        AdsManager ads = Start("AdmobrewardBasedVideoId=cv");
        ads.LoadAdmobRewardBasedVideo();
        ads.ShowAdmobRewardBasedVideo();
        // The reward is logged during the show call itself, before any frame runs.
        Assert.Contains("HandleRewardBasedVideoRewarded event received for 10 coins", Log);
        Host.Frame();
        ads.ShowAdmobRewardBasedVideo();
        // The frame lets the video close and reload, so the second show counts as a second "shown"
        // line.
        Assert.Equal(2, Count("AdMob rewarded video cv shown"));
    }

    [Fact]
    public void StartAppInterstitialReloadsAfterShowAndSplash()
    {
        AdsManager ads = Start();
        ads.ShowStartAppInterstitial();
        // The first interstitial reloads during this frame, so the next show logs AUTOMATIC again.
        Host.Frame();
        ads.ShowStartAppInterstitial();
        ads.ShowStartAppSplash();
        Assert.Equal(2, Count("StartApp AUTOMATIC shown"));
        Assert.Contains("StartApp splash shown", Log);
    }

    [Fact]
    public void StartAppRewardedVideoCallsItsListeners()
    {
        AdsManager ads = Start();
        ads.InitStartAppRewardedVideo();
        ads.ShowStartAppRewardedVideo();
        Host.Frame();
        // These exact-sequence checks fix the order in which the listeners fire: received, shown,
        // displayed, then a reload's second "Ad received".
        Assert.Contains("Ad received\nStartApp REWARDED_VIDEO shown at full screen\nAd Displayed\nAd received\n", Log);
        Assert.Contains("Ad Hidden\nRewarded Video Completed", Log);
    }

    [Fact]
    public void StartAppBannersAndTheirRemoval()
    {
        AdsManager ads = Start();
        ads.ShowStartAppThreedBannerAtTop();
        ads.ShowStartAppStandardBannerAtBottom();
        ads.HideStartAppBannerAtTop();
        ads.HideStartAppBannerAtBottom();
        // Order matters here: both banners are shown first, then they are removed top before
        // bottom.
        Assert.Contains("StartApp THREED banner shown at TOP\nStartApp STANDARD banner shown at BOTTOM\n"
            + "StartApp THREED banner removed at TOP\nStartApp STANDARD banner removed at BOTTOM", Log);
    }

    [Fact]
    public void UnityAdsAndItsRewardedPlacement()
    {
        AdsManager ads = Start("UnityAdsGameId=u1");
        ads.ShowUnityAds();
        ads.ShowUnityRewardedVideo();
        Assert.Contains("Unity Ads default placement u1 shown", Log);
        Assert.Contains("Unity Ads rewardedVideo u1 shown", Log);
    }

    [Fact]
    public void HeyzapInterstitial()
    {
        Start("HeyzapPublisherId=hz").ShowHeyzapAds();
        Assert.Contains("Heyzap interstitial hz shown", Log);
    }

    [Fact]
    public void AppLovinInterstitialReloadsAfterShow()
    {
        AdsManager ads = Start("AppLovinSdkKey=key");
        ads.LoadAppLovinInterstitial();
        ads.ShowAppLovinInterstitial();
        // No frame runs between the two shows, yet each must log "shown".
        ads.ShowAppLovinInterstitial();
        Assert.Equal(2, Count("AppLovin interstitial key shown"));
    }

    [Fact]
    public void AppLovinRewardedVideoPrintsItsReward()
    {
        AdsManager ads = Start("AppLovinSdkKey=key");
        ads.LoadAppLovinRewardedVideo();
        ads.ShowAppLovinRewardedVideo();
        Assert.Contains("onAppLovinEventReceived reward received for 10 coins", Log);
    }

    [Fact]
    public void AMalformedAppLovinRewardThrows()
    {
        GameObject manager = Start().gameObject;
        // A reward string with only two pipe-separated fields throws IndexOutOfRangeException, and
        // a non-numeric amount throws FormatException. Both exceptions reach the caller through
        // SendMessage.
        Assert.Throws<IndexOutOfRangeException>(() => manager.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO|10"));
        Assert.Throws<FormatException>(() => manager.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO|ten|coins"));
    }

    [Fact]
    public void FacebookInterstitialHandsItsCloseToAdsClosedEvent()
    {
        AdsManager ads = InGame("FacebookInterstitialId=fb");
        ads.ShowFacebookInterstitial();
        // The quit type is stored after the show but before the frame, so the close handled in
        // that frame acts on quit and ends the app.
        PlayerPrefs.SetString(AdsTypeAndDefaultSetting.playerprefkey, AdsTypeAndDefaultSetting.quit);
        Host.Frame();
        Assert.Contains("Facebook interstitial fb closed", Log);
        Assert.Contains("Facebook interstitial fb disposed at full screen", Log);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void FacebookBannerAtTheBottomAndHidden()
    {
        AdsManager ads = Start("FacebookBannerId=fbb");
        ads.ShowFacebookBanner();
        ads.HideFacebookBanner();
        // The banner keeps the same y when shown and when disposed, and the two lines must be
        // adjacent.
        Assert.Contains("Facebook banner fbb shown at y 1870\nFacebook banner fbb disposed at y 1870", Log);
    }

    [Fact]
    public void RemoveAdsKeepsTheGuardedCallsSilentAndThePanelHidden()
    {
        // The flag is set before the manager exists, so every guarded call below runs with ads
        // removed.
        PlayerPrefs.SetInt("Removeads", 1);
        AdsManager ads = InGame("UnityAdsGameId=u1", "HeyzapPublisherId=hz", "AppLovinSdkKey=key", "AdmobInterstitialId=ca",
            "FacebookInterstitialId=fb", "FacebookBannerId=fbb", "FacebookNativeId=fbn");
        ads.ShowAdmobInterstitial();
        ads.ShowUnityAds();
        ads.ShowHeyzapAds();
        ads.ShowFacebookBanner();
        ads.ShowStartAppSplash();
        ads.LoadAppLovinInterstitial();
        ads.ShowAppLovinInterstitial();
        Host.Frame();
        // None of the guarded calls may log "shown", even though every network id is given.
        Assert.DoesNotContain("shown", Log);
        Assert.False(Object.FindObjectOfType<NativeAdTest_Right>().title.gameObject.activeSelf);
    }

    [Fact]
    public void NativePanelShowsItsAdOnceLoaded()
    {
        Start("FacebookNativeId=fbn");
        SceneManager.LoadScene(1);
        // Right after the scene load, before any frame, the panel's title is still inactive.
        NativeAdTest_Right panel = Object.FindObjectOfType<NativeAdTest_Right>();
        Assert.False(panel.title.gameObject.activeSelf);
        Host.Frame();
        Assert.True(panel.title.gameObject.activeSelf);
        Assert.Equal("Test ad for fbn", panel.title.text);
        // The title shows after the first frame, but the images only after a second frame. Each
        // sprite is named after its image address.
        Assert.Null(panel.iconImage.sprite);
        Host.Frame();
        Assert.Equal("test-ad://fbn/icon", panel.iconImage.sprite.name);
        Assert.Equal("test-ad://fbn/cover", panel.coverImage.sprite.name);
    }

    [Fact]
    public void NativePanelStaysHiddenWhenItsAdFails()
    {
        InGame();
        // With no native id, the ad fails with "No fill" and the panel stays hidden.
        Assert.Contains("Native ad failed to load with error: No fill", Log);
        Assert.False(Object.FindObjectOfType<NativeAdTest_Right>().title.gameObject.activeSelf);
    }

    [Fact]
    public void FoodAndCollisionSounds()
    {
        InGame();
        AudioScript._instance.PlayFoodSound();
        AudioScript._instance.PlayCollisonSound();
        Assert.Contains("AudioSource on Audio plays food\nAudioSource on Audio plays collision", Log);
    }

    [Fact]
    public void TheCameraFollowsTheHead()
    {
        InGame();
        // Speed 0 keeps the head at y 20. After 200 frames the camera is expected to settle at y
        // 15, checked to two decimal places.
        Snake.GetComponent<SnakeMovement>().speed = 0;
        Snake.transform.GetChild(0).position = new Vector3(0, 20, 0);
        Camera.main.orthographicSize = 10;
        Host.Frames(200);
        Assert.Equal(15, Camera.main.transform.position.y, 2);
    }

    [Fact]
    public void BarsTenUnitsBelowTheHeadAreRemoved()
    {
        InGame();
        Host.Frames(44);
        // After 44 frames three bars exist. After ten more frames only the bars at y 5 and 15
        // remain, and they must come back from FindObjectsOfType in that order.
        Assert.Equal(3, Object.FindObjectsOfType(typeof(AutoDestroyBar)).Length);
        Host.Frames(10);
        Assert.Equal(new[] { 5f, 15f }, Object.FindObjectsOfType(typeof(AutoDestroyBar)).Select(b => ((Component)b).transform.position.y));
    }
}

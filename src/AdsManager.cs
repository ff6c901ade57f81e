/*
 * Manages ads from AdMob, StartApp, Unity Ads, Heyzap, AppLovin and Facebook Audience Network
 * through one persistent MonoBehaviour reached via Instance. Awake keeps a single copy alive
 * across scenes and wires the AdMob rewarded-video events, the AppLovin listener object and the
 * StartApp video listener. The Init and Load methods must run before the matching Show methods can
 * find anything ready. The fallback chains (ShowGameLoadingAds, ShowBackPressAds,
 * ShowLevelPauseCompleteQuitAds, ShowLevelFailedAds) try one network after another and share the
 * AdMob interstitial field and the isLoaded flag set by the Facebook load callback. The StartApp,
 * Unity, Heyzap, AppLovin and Facebook methods, plus ShowAdmobInterstitial and
 * ShowAdmobRewardBasedVideo, do nothing when the PlayerPrefs integer "Removeads" is nonzero.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using StartApp;
using Heyzap;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds at most one AdMob banner, interstitial and native view per corner, and one Facebook
/// interstitial and banner; each create call overwrites the matching field.
/// </summary>
public class AdsManager : MonoBehaviour
{

	/// <summary>
	/// Set by Awake on the first copy, or lazily by Instance; later copies compare themselves
	/// against it and destroy themselves.
	/// </summary>
	private static AdsManager _instance; // Instance 

	// *************************START APP****************************

	//start app
	private StartAppWrapper.AdEventListener adEventListener;  // listener for ad reception
	/// <summary>
	/// Kept in a field so the listener handed to setVideoListener in Awake stays referenced by this
	/// manager.
	/// </summary>
	private StartAppWrapper.VideoListener videoListener;
	//start app end

	private BannerView bannerView; // Admob banner view
	private InterstitialAd interstitial; // Admob interstitial Ad

	/// <summary>
	/// Two native views, one per bottom corner, so both can be on screen at once; each Show method
	/// destroys only its own corner's view before creating a new one.
	/// </summary>
	private NativeExpressAdView nativeExpressAdViewAtBottomLeft; // Admob native 
	private NativeExpressAdView nativeExpressAdViewAtBottomRight;
	/// <summary>
	/// Shared AdMob rewarded-video singleton; its events are subscribed once in Awake, so
	/// LoadAdmobRewardBasedVideo only has to send a request.
	/// </summary>
	private RewardBasedVideoAd rewardBasedVideo; // Admob rewardBased video
	private AudienceNetwork.InterstitialAd interstitialAd; // Facebook interstitial 
	private AudienceNetwork.AdView adView; // Facebook Banner
	/// <summary>
	/// Becomes true only in the load callback of the current Facebook interstitial, and every path
	/// that shows that ad clears it again; the fallback chains read it to decide whether Facebook
	/// can be shown.
	/// </summary>
	private bool isLoaded; // Facebook Ad loaded is set to true
    /// <summary>
    /// Placement id checked and shown by ShowUnityRewardedVideo.
    /// </summary>
    private string zoneId = "rewardedVideo";


	// ADMOB ##IDs
	public static string AdmobInterstitialId;
	/// <summary>
	/// Static, so callers assign these ids before use; each Show or Load method reads the value at
	/// call time.
	/// </summary>
	public static string AdmobBannerId;
	public static string AdmobNativeExpressIdAtBottomLeft;
	public static string AdmobNativeExpressIdAtBottomRight;
	public static string AdmobrewardBasedVideoId;

	// FACEBOOK ADS ##IDs
	public static string FacebookInterstitialId;
	/// <summary>
	/// Read when the Facebook interstitial or banner unit is created, not when it is shown.
	/// </summary>
	public static string FacebookBannerId;

	// CURRENT AD TYPE
	public static string AdType = null;

	/// <summary>
	/// Returns the cached manager or, on first access, finds one in the scene and marks its
	/// GameObject to survive scene loads.
	/// </summary>
	public static AdsManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<AdsManager>();

				DontDestroyOnLoad(_instance.gameObject);
			}

			return _instance;
		}
	}

	/// <summary>
	/// Keeps one persistent manager across scene loads. A later copy destroys its own GameObject,
	/// so any other components on that object go with it, and subscribes to nothing.
	/// </summary>
	void Awake()
	{
		// The first manager to wake claims the static slot.
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			// If Instance already found this object before its Awake ran, _instance equals this
			// and setup continues instead of destroying it.
			if(this != _instance)
			{
				Destroy(this.gameObject);
				return;
			}
		}

        // Duplicates have returned above, so these handlers are attached once per surviving
        // manager rather than once per copy.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // AppLovin reports its events to the GameObject with this name, where
        // onAppLovinEventReceived parses them.
        AppLovin.SetUnityAdListener(gameObject.name);

		//// start app
		adEventListener = new AdEventListenerImplementation();
		videoListener = new VideoListenerImplementation();
		StartAppWrapper.setVideoListener(videoListener);
		//// start app end
	}

	// Method to create Ad Request for admob ads
	AdRequest CreateAdRequest()
	{
		// Builds a fresh request for each AdMob load, with the simulator and one listed test
		// device, a keyword, fixed gender and birthday targeting, a not-child-directed tag and a
		// background colour extra.
		return new AdRequest.Builder ()
			.AddTestDevice (AdRequest.TestDeviceSimulator)
			.AddTestDevice("TEST_DEVICE_ID")
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new System.DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();
	}



	//******************ADMOB ADS ******************//
	public void ShowAdmobBannerAtTop()
	{
		string id = AdmobBannerId;

		// Clean up banner ad before creating a new one.
		if (bannerView!= null)
		{
			bannerView.Destroy();
		}

		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(id, AdSize.Banner, AdPosition.Top);
		// Called when an ad request has successfully loaded.
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		// Called when an ad request failed to load.
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		// Called when an ad is clicked.
		bannerView.OnAdOpening += this.HandleAdOpened;
		// Called when the user returned from the app after an ad click.
		bannerView.OnAdClosed += this.HandleAdClosed;
		// Called when the ad click caused the user to leave the application.
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(CreateAdRequest());
	}

	/// <summary>
	/// Same as ShowAdmobBannerAtTop but anchored at the bottom; both share bannerView, so showing
	/// one destroys the other.
	/// </summary>
	public void ShowAdmobBannerAtBottom()
	{
		string id = AdmobBannerId;

		if (bannerView!= null)
		{
			bannerView.Destroy();
		}

		bannerView = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.OnAdOpening += this.HandleAdOpened;
		bannerView.OnAdClosed += this.HandleAdClosed;
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

		bannerView.LoadAd(CreateAdRequest());
	}




	/// <summary>
	/// Replaces the current interstitial, loaded or not, with a new one and starts its load; the
	/// result is known only later, through IsLoaded or the handlers.
	/// </summary>
	public void LoadAdmobInterstitial()
	{
		string id = AdmobInterstitialId;

		// Destroying first releases the old native ad before the field is overwritten.
		if (interstitial != null)
		{
			interstitial.Destroy();
		}

		interstitial = new InterstitialAd(id);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		interstitial.LoadAd(CreateAdRequest());
	}



	/// <summary>
	/// Creates a 280x250 native express view in the bottom-left corner, replacing any earlier left
	/// view.
	/// </summary>
	public void ShowAdmobNativeExpressAdViewAtAtBottomLeft()
	{
		string id = AdmobNativeExpressIdAtBottomLeft;

		if (nativeExpressAdViewAtBottomLeft != null)
		{
			nativeExpressAdViewAtBottomLeft.Destroy();
		}

		nativeExpressAdViewAtBottomLeft = new NativeExpressAdView(id, new AdSize(280, 250), AdPosition.BottomLeft);
		nativeExpressAdViewAtBottomLeft.OnAdLoaded += HandleNativeExpressAdLoaded;
		nativeExpressAdViewAtBottomLeft.OnAdFailedToLoad += HandleNativeExpressAdFailedToLoad;
		nativeExpressAdViewAtBottomLeft.OnAdOpening += HandleNativeExpressAdOpened;
		nativeExpressAdViewAtBottomLeft.OnAdClosed += HandleNativeExpressAdClosed;
		nativeExpressAdViewAtBottomLeft.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;

		nativeExpressAdViewAtBottomLeft.LoadAd(CreateAdRequest());
	}

	// ADS TYPE 1 READY LOADED MENTHODS
	public void ShowGameLoadingAds()
	{


			// AdMob comes first; if it is not loaded, a new AdMob load starts and a ready Facebook
			// interstitial is shown instead, otherwise nothing is shown.
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
			}
			else if(!interstitial.IsLoaded())
			{
				// This load cannot finish within the call, so the isLoaded check below decides
				// what appears now.
				LoadAdmobInterstitial();

				if(isLoaded)
				{
					interstitialAd.Show();
                    // The flag is cleared before reloading so that the next caller cannot try to
                    // show the ad that is already on screen.
                    isLoaded = false;
					// Requests the next Facebook interstitial; the ad just shown disposes itself
					// when it closes.
					LoadFacebookInterstitial();
				}
			}

	}

	/// <summary>
	/// Same AdMob-then-Facebook chain, with StartApp as the last resort; the caller's ad type is
	/// saved to PlayerPrefs only when AdMob or Facebook shows.
	/// </summary>
	public void ShowBackPressAds(string local_ads_type) {
		AdType = local_ads_type;
			if (interstitial.IsLoaded()) {
				interstitial.Show();
				PlayerPrefs.SetString (AdsTypeAndDefaultSetting.playerprefkey, AdType);
			} else if (!interstitial.IsLoaded ()) {
				LoadAdmobInterstitial ();
				if (isLoaded) {
					interstitialAd.Show ();
                  	isLoaded = false;
					LoadFacebookInterstitial ();
					PlayerPrefs.SetString (AdsTypeAndDefaultSetting.playerprefkey, AdType);
				} else {
					// StartApp is shown without a readiness check and then reloaded for next time,
					// and BackPressCheck runs in place of saving the type.
					StartAppWrapper.showAd ();
					StartAppWrapper.loadAd ();
					AdsTypeAndDefaultSetting.BackPressCheck ();
				}
			}
	}
	// ADS TYPE 2 READY LOADED MENTHODS

	public void ShowLevelPauseCompleteQuitAds(string local_ads_type)
	{
		// Tries Unity Ads, then the AdMob interstitial, then Facebook, then the Heyzap
		// interstitial. For example, with Unity not ready, AdMob not loaded and isLoaded false, it
		// starts an AdMob load, shows Heyzap, requests a Facebook ad and calls
		// PauseCompleteAndQuitCheck.
		AdType = local_ads_type;

		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
			// In the Unity and Heyzap branches the check call replaces the PlayerPrefs save that
			// the AdMob and Facebook branches do.
			AdsTypeAndDefaultSetting.PauseCompleteAndQuitCheck ();
		} else if (!Advertisement.IsReady ()) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
				PlayerPrefs.SetString (AdsTypeAndDefaultSetting.playerprefkey, AdType);
			} else if (!interstitial.IsLoaded ()) {
				LoadAdmobInterstitial ();
				if (isLoaded) {
					interstitialAd.Show ();
                    isLoaded = false;
					LoadFacebookInterstitial ();
					PlayerPrefs.SetString (AdsTypeAndDefaultSetting.playerprefkey, AdType);
				} else if (!isLoaded) {
					HZInterstitialAd.Show ();
					// Starts a Facebook load so that a later call may find isLoaded set.
					LoadFacebookInterstitial ();
					AdsTypeAndDefaultSetting.PauseCompleteAndQuitCheck ();
				}
			}
		}
	}
	/// <summary>
	/// Puts a Heyzap incentivized ad in front of the pause chain. The three Heyzap and Unity
	/// branches set islevelFailed, while the AdMob and Facebook branches save levelFailed to
	/// PlayerPrefs instead.
	/// </summary>
	public void ShowLevelFailedAds()
	{
			if(HZIncentivizedAd.IsAvailable()) {
				HZIncentivizedAd.Show();
				AdsTypeAndDefaultSetting.islevelFailed = true;
			} else if(Advertisement.IsReady()){
				Advertisement.Show ();
				AdsTypeAndDefaultSetting.islevelFailed = true;
			}
			else if(!Advertisement.IsReady()){
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
				PlayerPrefs.SetString(AdsTypeAndDefaultSetting.playerprefkey,AdsTypeAndDefaultSetting.levelFailed);
			}
			else if(!interstitial.IsLoaded())
			{
				LoadAdmobInterstitial();

				if(isLoaded)
				{
					interstitialAd.Show();
                    isLoaded = false;
					LoadFacebookInterstitial();
					PlayerPrefs.SetString(AdsTypeAndDefaultSetting.playerprefkey,AdsTypeAndDefaultSetting.levelFailed);
				}
				else if(!isLoaded ){
					HZInterstitialAd.Show();
					LoadFacebookInterstitial();
					AdsTypeAndDefaultSetting.islevelFailed = true;
				}
			}
			}
	}

	/// <summary>
	/// Mirror of the bottom-left method for the bottom-right corner, with its own field and the
	/// same 280x250 size.
	/// </summary>
	public void ShowAdmobNativeExpressAdViewAtAtBottomRight()
	{
		string id = AdmobNativeExpressIdAtBottomRight;

		if (nativeExpressAdViewAtBottomRight != null)
		{
			nativeExpressAdViewAtBottomRight.Destroy();
		}

		nativeExpressAdViewAtBottomRight = new NativeExpressAdView(id, new AdSize(280, 250), AdPosition.BottomRight);
		nativeExpressAdViewAtBottomRight.OnAdLoaded += HandleNativeExpressAdLoaded;
		nativeExpressAdViewAtBottomRight.OnAdFailedToLoad += HandleNativeExpressAdFailedToLoad;
		nativeExpressAdViewAtBottomRight.OnAdOpening += HandleNativeExpressAdOpened;
		nativeExpressAdViewAtBottomRight.OnAdClosed += HandleNativeExpressAdClosed;
		nativeExpressAdViewAtBottomRight.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;

		nativeExpressAdViewAtBottomRight.LoadAd(CreateAdRequest());
	}


	/// <summary>
	/// Uses the shared singleton, so the unit id goes with each request rather than at
	/// construction; HandleRewardBasedVideoClosed calls this again so the next video loads.
	/// </summary>
	public void LoadAdmobRewardBasedVideo()
	{
		string id = AdmobrewardBasedVideoId;
		this.rewardBasedVideo.LoadAd(CreateAdRequest(), id);
	}



	/// <summary>
	/// When the ad is not loaded this only starts a load, so a later call is needed to show it.
	/// </summary>
	public void ShowAdmobInterstitial()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			if (this.interstitial.IsLoaded ()) {
				this.interstitial.Show ();
			} else {
				this.LoadAdmobInterstitial();
			}
		}
	}

	/// <summary>
	/// Shows only an already loaded video and never starts a load itself; loads come from
	/// LoadAdmobRewardBasedVideo and the close handler.
	/// </summary>
	public void ShowAdmobRewardBasedVideo()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			if (this.rewardBasedVideo.IsLoaded ()) {
				this.rewardBasedVideo.Show ();
			}
		}
	}

	public void DestroyInterstitial()
	{
		// The field keeps the destroyed ad until LoadAdmobInterstitial replaces it.
		this.interstitial.Destroy();
	}

	public void HideAdmobBanner()
	{
		// Hiding keeps the banner view alive; only Destroy releases it.
		this.bannerView.Hide();
	}

	public void DestroyAdmobBanner()
	{
		// The field still points at the destroyed banner until a ShowAdmobBanner method replaces
		// it.
		this.bannerView.Destroy();
	}

	public void HideAdmobNativeExpressAdViewAtBottomRight()
	{
		// Hides the right view without releasing it, unlike the Destroy method below.
		this.nativeExpressAdViewAtBottomRight.Hide();
	}

	public void DestroyAdmobNativeExpressAtBottomRight()
	{
		// The field stays set until ShowAdmobNativeExpressAdViewAtAtBottomRight replaces it.
		this.nativeExpressAdViewAtBottomRight.Destroy();
	}

	public void HideAdmobNativeExpressAdViewAtBottomLeft()
	{
		// Hides the left view without releasing it.
		this.nativeExpressAdViewAtBottomLeft.Hide();
	}

	public void DestroyAdmobNativeExpressAdViewAtBottomLeft()
	{
		// The field stays set until ShowAdmobNativeExpressAdViewAtAtBottomLeft replaces it.
		this.nativeExpressAdViewAtBottomLeft.Destroy();
	}

	/// ***************** STARTAPP ADS **************************

	public void InitStartAppInterstitial()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// init runs on every call, right before the first load.
			StartAppWrapper.init ();
			StartAppWrapper.loadAd ();
		}
	}

	public void InitStartAppRewardedVideo()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			StartAppWrapper.init ();
			// Loads in rewarded mode and reports to adEventListener, which only logs.
			StartAppWrapper.loadAd(StartAppWrapper.AdMode.REWARDED_VIDEO, adEventListener);
		}
	}

	public void ShowStartAppInterstitial()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Shows whatever StartApp has loaded, then starts loading the next one.
			StartAppWrapper.showAd ();
			StartAppWrapper.loadAd ();
		}
	}

	public void ShowStartAppSplash()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			StartAppWrapper.showSplash ();
		}
	}

	public void ShowStartAppRewardedVideo()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// A new display listener is made for each show; its callbacks only log.
			StartAppWrapper.AdDisplayListener adDisplayListener = new AdDisplayListenerImplementation ();
			StartAppWrapper.showAd (adDisplayListener);
			// Reloads rewarded mode right after showing so that a video is pending for the next
			// call.
			StartAppWrapper.loadAd (StartAppWrapper.AdMode.REWARDED_VIDEO, adEventListener);
		}
	}

	public void ShowStartAppStandardBannerAtTop()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Banner type and position come from the method name; the TOP and BOTTOM slots are
			// removed separately by the two Hide methods.
			StartAppWrapper.addBanner (StartAppWrapper.BannerType.STANDARD, StartAppWrapper.BannerPosition.TOP);
		}
	}

	public void ShowStartAppThreedBannerAtTop()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			StartAppWrapper.addBanner (StartAppWrapper.BannerType.THREED, StartAppWrapper.BannerPosition.TOP);
		}
	}

	public void ShowStartAppAutomaticBannerAtTop()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			StartAppWrapper.addBanner (StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.TOP);
		}
	}

	public void ShowStartAppStandardBannerAtBottom()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			StartAppWrapper.addBanner (StartAppWrapper.BannerType.STANDARD, StartAppWrapper.BannerPosition.BOTTOM);
		}
	}

	public void ShowStartAppThreedBannerAtBottom()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			StartAppWrapper.addBanner (StartAppWrapper.BannerType.THREED, StartAppWrapper.BannerPosition.BOTTOM);
		}
	}

	public void ShowStartAppAutomaticBannerAtBottom()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			StartAppWrapper.addBanner (StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
		}
	}

	public void HideStartAppBannerAtTop()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Removes only the top banner slot.
			StartAppWrapper.removeBanner (StartAppWrapper.BannerPosition.TOP);
		}
	}

	public void HideStartAppBannerAtBottom()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Removes only the bottom banner slot.
			StartAppWrapper.removeBanner (StartAppWrapper.BannerPosition.BOTTOM);
		}
	}
	/// ***************** UNITY ADS ************************** //


	public void InitUnityadd(string _unityid) {
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Initializes once per run; while isInitialized is true, later calls with any id do
			// nothing.
			if (!Advertisement.isInitialized) {
				Advertisement.Initialize (_unityid);
			}
		}
	}

	public void ShowUnityAds()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Uses the default placement and does nothing when it is not ready.
			if(Advertisement.IsReady())
			{
				Advertisement.Show();
			}
		}
	}

	public void ShowUnityRewardedVideo()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			if(Advertisement.IsReady(zoneId))
			{
				// Default options, so no result callback is attached and the outcome is not
				// reported here.
				ShowOptions options = new ShowOptions();
				// Shows the "rewardedVideo" placement once that placement is ready.
				Advertisement.Show(zoneId, options);
			}
		}
	}


	//*********** HEYZAP ADS ***********//
	public void InitHeyzapAds(string _heyzappid)
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Starts Heyzap with flags 0, then fetches an interstitial and an incentivized ad so
			// the fallbacks have them to show.
			HeyzapAds.Start (_heyzappid, 0);
			HZInterstitialAd.Fetch ();
			HZIncentivizedAd.Fetch ();
		}
	}

	public void ShowHeyzapAds()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			
			// Shown without an availability check, unlike the Heyzap incentivized ad in
			// ShowLevelFailedAds.
			HZInterstitialAd.Show ();
		}
	}

	//*********** AppLovin ads ***********//
	public void InitAppLovin(string sdk_key)
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// The key is set first, then the SDK is initialized with it.
			AppLovin.SetSdkKey (sdk_key);
			AppLovin.InitializeSdk ();
		}
	}

	public void LoadAppLovinInterstitial()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			AppLovin.PreloadInterstitial ();
		}
	}

	public void ShowAppLovinInterstitial() 
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Shows only a preloaded ad and then preloads the next; when none is ready nothing is
			// loaded here, so LoadAppLovinInterstitial must have run earlier.
			if (AppLovin.HasPreloadedInterstitial ()) {
				AppLovin.ShowInterstitial ();
				LoadAppLovinInterstitial ();
			}
		}
	}

	public void LoadAppLovinRewardedVideo()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			AppLovin.LoadRewardedInterstitial ();
		}
	}


	public void ShowAppLovinRewardedVideo()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Shows only a ready rewarded ad, then loads the next; when none is ready it relies on
			// LoadAppLovinRewardedVideo having been called.
			if (AppLovin.IsIncentInterstitialReady ()) {
				AppLovin.ShowRewardedInterstitial ();
				LoadAppLovinRewardedVideo ();
			}
		}
	}
	//********facebook ads*********//
	public void LoadFacebookInterstitial()
	{
		// Each call replaces interstitialAd with a new unit; the earlier unit is not disposed here
		// but through its own callbacks.
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Create the interstitial unit with a placement ID (generate your own on the Audience Network website)
			interstitialAd = new AudienceNetwork.InterstitialAd (FacebookInterstitialId);
			// Each ad releases itself from its own callbacks: when it fails, when it closes (a shown
			// ad stays until then), or when it loads after a newer ad has replaced it.
			AudienceNetwork.InterstitialAd ad = interstitialAd;
			// Register this game object with the ad.
			interstitialAd.Register (this.gameObject);

			// Adds the listed test device on every load.
			AudienceNetwork.AdSettings.AddTestDevice ("TEST_DEVICE_ID");

			// Set delegates to get notified on changes (as per your requirement)
			interstitialAd.InterstitialAdDidLoad = (delegate () {
				
				// This flag is the only readiness signal that the Facebook fallbacks check, so a
				// replaced ad that loads late leaves it to the current one.
				if (ad == interstitialAd) {
					isLoaded = true;
				} else {
					ad.Dispose ();
				}
			});

			interstitialAd.InterstitialAdDidFailWithError = (delegate (string error) {
				// A failed load leaves isLoaded unchanged.
				ad.Dispose ();
			});

			interstitialAd.InterstitialAdWillLogImpression = (delegate () {
			
			});

			interstitialAd.InterstitialAdDidClick = (delegate () {

			});

			interstitialAd.InterstitialAdDidClose = (delegate () {
				// AdsTypeAndDefaultSetting is notified before the closed ad is released.
				AdsTypeAndDefaultSetting.AdsClosedEvent ();
				ad.Dispose ();
			});

			// Initiate the request to load the ad.
			interstitialAd.LoadAd ();
		}
	}


	public void ShowFacebookBanner()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Clean up the banner before creating a new one.
			HideFacebookBanner ();
			// Create the banner unit with a placement ID (generate your own on the Audience Network website)
			adView = new AudienceNetwork.AdView (FacebookBannerId, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
			// Register this game object with the ad.
			adView.Register (this.gameObject);

			// Adds the listed test device on every banner request.
			AudienceNetwork.AdSettings.AddTestDevice ("TEST_DEVICE_ID");

			// Set delegates to get notified on changes (as per your requirement)
			adView.AdViewDidLoad = (delegate () {
				adView.Show (AudienceNetwork.Utility.AdUtility.height () - 50); // height of banner 50, at the bottom
			});

			adView.AdViewDidFailWithError = (delegate (string error) {
			});

			adView.AdViewWillLogImpression = (delegate () {
			});

			adView.AdViewDidClick = (delegate () {
			});

			// Initiate the request to load the ad.
			adView.LoadAd ();
		}
	}

	public void HideFacebookBanner()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Disposes the current banner if one exists; the field keeps the disposed view until
			// ShowFacebookBanner assigns a new one.
			if (adView) {
				adView.Dispose ();
			}
		}
	}

	public void ShowFacebookInterstitial()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			// Shows only when the current ad has reported a load; either way a new ad is
			// requested, so a call that finds nothing ready still starts loading for the next one.
			if (this.isLoaded) {
				interstitialAd.Show ();
				this.isLoaded = false;
				this.LoadFacebookInterstitial ();
			} else {
				this.LoadFacebookInterstitial ();
			}
		}
	}

	// When the object that is using Ads Interstitial gets destroyed,
	// make sure you call Dispose on the AdsInterstitial instance.
	void OnDestroy()
	{
		// Dispose the interstitial ad instance. It is not longer possible
		// to show the loaded ad if you haven't already.
		if(interstitialAd != null) {
			// A duplicate destroyed in Awake never created ads, so both fields are null and it
			// disposes nothing.
			interstitialAd.Dispose();
		}

		// Dispose the banner ad instance. It is not longer possible
		// to show the loaded ad if you haven't already.
		if(adView) {
			adView.Dispose();
		}
	}

	#region Admob Handler
	/// <summary>
	/// The banner handlers only log what happened.
	/// </summary>
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	/// <summary>
	/// The interstitial handlers only log, except for Closed.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: "
			+ args.Message);
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	/// <summary>
	/// Closing on build index 0 loads the next scene, for example scene 0 to scene 1; on any other
	/// scene it notifies AdsTypeAndDefaultSetting. Either way a new interstitial starts loading so
	/// that the next show can find one.
	/// </summary>
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		if(SceneManager.GetActiveScene().buildIndex == 0){
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex+1);
		}
		else {
			AdsTypeAndDefaultSetting.AdsClosedEvent ();
			}
		LoadAdmobInterstitial();
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	/// <summary>
	/// The native express handlers are shared by both corner views and only log.
	/// </summary>
	public void HandleNativeExpressAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleNativeExpressAdAdLoaded event received");
	}

	public void HandleNativeExpressAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleNativeExpressAdFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleNativeExpressAdOpened(object sender, System.EventArgs args)
	{
		print("HandleNativeExpressAdAdOpened event received");
	}

	public void HandleNativeExpressAdClosed(object sender, System.EventArgs args)
	{
		print("HandleNativeExpressAdAdClosed event received");
	}

	public void HandleNativeExpressAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleNativeExpressAdAdLeftApplication event received");
	}

	/// <summary>
	/// These rewarded-video handlers only log, except Closed, which reloads.
	/// </summary>
	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: "
			+ args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		// Reloads before logging so that the next ShowAdmobRewardBasedVideo can find a video.
		this.LoadAdmobRewardBasedVideo();
		print("HandleRewardBasedVideoClosed event received");
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// The reward type and amount are only logged; no reward is granted here.
		string type = args.Type;
		double amount = args.Amount;
		print("HandleRewardBasedVideoRewarded event received for "
			+ amount.ToString() + " " + type);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion

	/// <summary>
	/// Parses AppLovin messages sent to the object registered in Awake. A reward message is split
	/// on '|', with the amount at index 1 and the currency at index 2; for example
	/// "REWARDAPPROVEDINFO|5|coins" logs 5 coins. The other event names are matched and ignored.
	/// </summary>
	void onAppLovinEventReceived(string ev) {
		if ( ev.Contains( "REWARDAPPROVEDINFO" ) ) {
			char[] separator = { '|' };
			string[] args = ev.Split( separator );
			double amountGivenToUser = double.Parse( args[1] );
			string currencyGivenToUser = args[2];
			print("onAppLovinEventReceived reward received for "
				+ amountGivenToUser.ToString() + " " + currencyGivenToUser);
		} else if( ev.Contains( "LOADEDREWARDED" ) ) {
		} else if( ev.Contains( "LOADREWARDEDFAILED" ) ) {
		} else if( ev.Contains( "HIDDENREWARDED" ) ) {
		}
	}

	// start app
	public class AdEventListenerImplementation: StartAppWrapper.AdEventListener {

		/// <summary>
		/// StartApp load results for rewarded mode are only logged.
		/// </summary>
		public void onReceiveAd() {
			Debug.Log("Ad received");
		}

		public void onFailedToReceiveAd() {
			Debug.Log("Ad failed to receive");
		}
	}

	/// <summary>
	/// Registered in Awake; a completed StartApp video is only logged, so nothing is rewarded here.
	/// </summary>
	public class VideoListenerImplementation : StartAppWrapper.VideoListener {
		public void onVideoCompleted() {
			Debug.Log("Rewarded Video Completed");
		}
	}
	/// <summary>
	/// Created for each show in ShowStartAppRewardedVideo; every callback only logs.
	/// </summary>
	public class AdDisplayListenerImplementation: StartAppWrapper.AdDisplayListener {

		public void adHidden() {
			Debug.Log("Ad Hidden");
		}

		public void adDisplayed() {
			Debug.Log("Ad Displayed");
		}

		public void adClicked() {
			Debug.Log("Ad Clicked");
		}
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the AdsManager's own object, so it persists with it. Holds the ad ids set in the scene,
/// starts the networks that AdsManager's fallback chains use, and finishes the game's action once
/// an ad closes.
/// </summary>
public class AdsTypeAndDefaultSetting : MonoBehaviour
{
	// PlayerPrefs key of the ad type waiting for an AdMob or Facebook ad to close
	public static string playerprefkey = "AdsType";

	// AD TYPES
	public static string backPress = "backPress";
	public static string levelPause = "levelPause";
	public static string levelComplete = "levelComplete";
	public static string quit = "quit";
	public static string levelFailed = "levelFailed";

	// Set when a level failed ad has shown; Update restarts the level.
	public static bool islevelFailed;

	// ADMOB ##IDs
	public string AdmobInterstitialId;
	public string AdmobBannerId;
	public string AdmobNativeExpressIdAtBottomLeft;
	public string AdmobNativeExpressIdAtBottomRight;
	public string AdmobrewardBasedVideoId;

	// FACEBOOK ADS ##IDs
	public string FacebookInterstitialId;
	public string FacebookBannerId;
	public string FacebookNativeId;

	// UNITY, HEYZAP AND APPLOVIN ##IDs
	public string UnityAdsGameId;
	public string HeyzapPublisherId;
	public string AppLovinSdkKey;

	void Awake()
	{
		AdsManager.AdmobInterstitialId = AdmobInterstitialId;
		AdsManager.AdmobBannerId = AdmobBannerId;
		AdsManager.AdmobNativeExpressIdAtBottomLeft = AdmobNativeExpressIdAtBottomLeft;
		AdsManager.AdmobNativeExpressIdAtBottomRight = AdmobNativeExpressIdAtBottomRight;
		AdsManager.AdmobrewardBasedVideoId = AdmobrewardBasedVideoId;
		AdsManager.FacebookInterstitialId = FacebookInterstitialId;
		AdsManager.FacebookBannerId = FacebookBannerId;
		NativeAdTest_Right.FacebookNativeIdRight = FacebookNativeId;
	}

	void Start()
	{
		AdsManager ads = GetComponent<AdsManager>();
		ads.InitUnityadd(UnityAdsGameId);
		ads.InitHeyzapAds(HeyzapPublisherId);
		ads.InitAppLovin(AppLovinSdkKey);
		ads.InitStartAppInterstitial();
		ads.LoadAdmobInterstitial();
		ads.LoadFacebookInterstitial();
	}

	void Update()
	{
		// The level restarts once the game runs again after the level failed ad.
		if (islevelFailed)
		{
			islevelFailed = false;
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
	}

	/// <summary>
	/// Called when an AdMob or Facebook ad closes. The stored ad type is taken out of PlayerPrefs,
	/// so it acts once.
	/// </summary>
	public static void AdsClosedEvent()
	{
		string type = PlayerPrefs.GetString(playerprefkey);
		PlayerPrefs.DeleteKey(playerprefkey);

		if (type == levelFailed) {
			islevelFailed = true;
		} else if (type == backPress) {
			BackPressCheck();
		} else if (type != "") {
			AdsManager.AdType = type;
			PauseCompleteAndQuitCheck();
		}
	}

	// The back press leaves the game.
	public static void BackPressCheck()
	{
		Application.Quit();
	}

	public static void PauseCompleteAndQuitCheck()
	{
		if (AdsManager.AdType == levelPause) {
			Time.timeScale = 0;
		} else if (AdsManager.AdType == levelComplete) {
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		} else if (AdsManager.AdType == quit) {
			Application.Quit();
		}
	}
}

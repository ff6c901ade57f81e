/*
 * Shows an Audience Network native ad in UI texts and images, unless the Removeads preference is
 * nonzero. The widgets start hidden in Awake and become visible only when the ad's load callback
 * runs. That callback sets the texts at once and starts the image downloads as coroutines. OnGUI
 * then copies the cover and icon sprites into the images once they arrive.
 */
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]

public class NativeAdTest_Right : MonoBehaviour
{

    private NativeAd nativeAdRight;

    [Header("Text:")]
    public Text title;
    public Text socialContext;
    public Text status;

    [Header("Images:")]
    public Image coverImage;
    public Image iconImage;

    [Header("Buttons:")]
    public Text callToAction;
    public Button callToActionButton;
    /// <summary>
    /// Static, so it must be assigned before Start calls LoadAd, which passes it to the NativeAd
    /// constructor.
    /// </summary>
    public static string FacebookNativeIdRight;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start, so nothing shows while the ad loads or if it never loads.
        InvisibleContent();
    }

    private void Start()
    {
        // A missing Removeads key reads as 0, so ads load by default.
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            LoadAd();
        }
    }
    private void InvisibleContent()
    {

        title.gameObject.SetActive(false);
        socialContext.gameObject.SetActive(false);
        status.gameObject.SetActive(false);
        coverImage.gameObject.SetActive(false);
        iconImage.gameObject.SetActive(false);
        callToAction.gameObject.SetActive(false);
        callToActionButton.gameObject.SetActive(false);
    }


    private void VisibleContent()
    {

        title.gameObject.SetActive(true);
        socialContext.gameObject.SetActive(true);
        status.gameObject.SetActive(true);
        coverImage.gameObject.SetActive(true);
        iconImage.gameObject.SetActive(true);
        callToAction.gameObject.SetActive(true);
        callToActionButton.gameObject.SetActive(true);
    }

    void OnGUI()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            // These sprites stay null until the coroutines started in the load callback finish, so
            // each GUI pass checks them again and assigns them when ready.
            if (nativeAdRight != null && nativeAdRight.CoverImage != null)
            {
                coverImage.sprite = nativeAdRight.CoverImage;
            }

            if (nativeAdRight != null && nativeAdRight.IconImage != null)
            {
                iconImage.sprite = nativeAdRight.IconImage;
            }
        }
    }

    private void OnDestroy()
    {
        // An ad only exists if LoadAd ran, so Dispose is skipped when ads were turned off.
        if (nativeAdRight)
        {
            nativeAdRight.Dispose();
        }
        Debug.Log("NativeAdTest was destroyed!");
    }

    // Example method displays an ad in the scene.
    public void LoadAd()
    {


        nativeAdRight = new NativeAd(FacebookNativeIdRight);
        AdSettings.AddTestDevice("YOUR_TEST_DEVICE_HASH");
        // Registers this object for impressions and the call-to-action button as the ad's
        // clickable element.
        nativeAdRight.RegisterGameObjectForImpression(gameObject, new Button[] { callToActionButton });

        // Native ad events
        nativeAdRight.NativeAdDidLoad = delegate ()
        {
            Log("Native ad loaded.");


            // The coroutines run over later frames, so the widgets become visible and the texts
            // are set before the images exist.
            Debug.Log("Loading images...");
            // Downloading and setting ad icon.
            StartCoroutine(nativeAdRight.LoadIconImage(nativeAdRight.IconImageURL));
            // Downloading and setting ad cover image.
            StartCoroutine(nativeAdRight.LoadCoverImage(nativeAdRight.CoverImageURL));
            VisibleContent();
            Debug.Log("Images loaded.");
            // Setting ad texts.
            title.text = nativeAdRight.Title;
            socialContext.text = nativeAdRight.SocialContext;
            callToAction.text = nativeAdRight.CallToAction;
        };

        nativeAdRight.NativeAdDidFailWithError = delegate (string error)
        {
            Log("Native ad failed to load with error: " + error);
        };

        nativeAdRight.NativeAdWillLogImpression = delegate ()
        {
            Log("Native ad logged impression.");
        };

        nativeAdRight.NativeAdDidClick = delegate ()
        {
            Log("Native ad clicked.");
        };

        // The callbacks are assigned before this call, so they are already in place when the
        // request reports back.
        nativeAdRight.LoadAd();
        Log("Native ad loading...");
    }

    private void Log(string s)
    {
        status.text = string.Empty;
        Debug.Log(s);
    }
}

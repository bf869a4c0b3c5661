using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Banner and interstitial through Google Mobile Ads, video through Unity Ads.
/// </summary>
public class AdManager : MonoBehaviour {

    // Google's sample ad units, which only ever serve test ads.
    [SerializeField] private string bannerId       = "ca-app-pub-3940256099942544/6300978111";
    [SerializeField] private string interstitialId = "ca-app-pub-3940256099942544/1033173712";
    [SerializeField] private string unityGameId    = "";

    public static AdManager inc { get; private set; }

    private BannerView banner;
    private InterstitialAd interstitial;

    /// <summary>
    /// Keeps a single instance across scene loads; later copies destroy themselves.
    /// </summary>
    private void Awake() {
        if(!inc) {
            inc = this;
            DontDestroyOnLoad(gameObject);
        }else { Destroy(gameObject);}
    }

    private void Start() {
        banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest.Builder().Build());
        // A loaded banner shows at once; it is wanted only from game over.
        banner.Hide();
        RequestInterstitial();
        Advertisement.Initialize(unityGameId);
    }

    public void ShowBanner(bool show) {
        if (show) { banner.Show(); }
        else      { banner.Hide(); }
    }

    /// <summary>
    /// An interstitial shows once, so the next one is asked for as soon as it has been shown.
    /// </summary>
    public void ShowInterstitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    public void ShowUnityAds() { if (Advertisement.IsReady()) { Advertisement.Show(); } }

    private void RequestInterstitial() {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
}

/*
 * Loads Google Mobile Ads units when the scene starts: a bottom banner, used only if a static flag
 * is set, and an interstitial that the game-over flow shows later through
 * ShowGameoverInterstitial.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdsController : MonoBehaviour
{
    /// <summary>
    /// When false, Start skips the banner request, so bannerView stays unassigned.
    /// </summary>
    static bool HAS_BANNER = false;

    BannerView bannerView;
    InterstitialAd interstitial;

    static string BANNER_CODE_ANDROID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    static string INTERSTITIAL_CODE_ANDROID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

    private void Start()
    {
        if (HAS_BANNER)
            RequestBanner();

        RequestInterstitial();
    }

    private void RequestBanner()
    {
        Debug.Log("Request Banner");
        string adUnitId = BANNER_CODE_ANDROID;
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder()
            .Build();
            
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
        string adUnitId = INTERSTITIAL_CODE_ANDROID;
        // One interstitial is created and loaded each time Start runs; showing it does not request
        // a new one here.
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder()
            .Build();

        interstitial.LoadAd(request);
    }

    public void ShowGameoverInterstitial()
    {
        // The call does nothing if the ad has not finished loading, so an early game over shows no
        // ad.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void DestroyBanner()
    {
        bannerView.Destroy();
    }
}

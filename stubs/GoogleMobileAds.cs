// Stand-in for the Google Mobile Ads SDK (not rebuilt): no network, each call prints a line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => Debug.Log("Ad: banner loaded " + adUnitId);

        public void Destroy() => Debug.Log("Ad: banner destroyed " + adUnitId);
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            // Loaded at once, while the real SDK loads over the network and reports later.
            loaded = true;
            Debug.Log("Ad: interstitial loaded " + adUnitId);
        }

        public bool IsLoaded() => loaded;

        public void Show() => Debug.Log("Ad: interstitial shown " + adUnitId);
    }
}

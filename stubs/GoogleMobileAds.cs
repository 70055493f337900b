// Stand-in for the mobile ads plug-in. No ad network is reached: a load finishes at once, and
// Show and Hide print what they show.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    /// <summary>A banner shows once loaded.</summary>
    public class BannerView
    {
        readonly string adUnitId;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Show();
        public void Show() => Console.WriteLine("[ad] banner shown " + adUnitId);
        public void Hide() => Console.WriteLine("[ad] banner hidden " + adUnitId);
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (loaded)
                Console.WriteLine("[ad] interstitial shown " + adUnitId);
        }
    }
}

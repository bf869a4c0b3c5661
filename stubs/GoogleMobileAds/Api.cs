// Stand-in for the Google Mobile Ads SDK, not the SDK: the API types that src/GoogleMobileAds and AdManager use.
// It shows nothing and writes a line when an ad is shown or hidden.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView {
        readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

        public void LoadAd(AdRequest request) { loaded = true; }
        public void Show() { if (loaded) { Engine.Say($"[ad] banner shown at {position}"); } }
        public void Hide() { Engine.Say("[ad] banner hidden"); }
    }

    /// <summary>Shows once, after it was asked to load.</summary>
    public class InterstitialAd {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() => loaded;
        public void Show() { if (loaded) { loaded = false; Engine.Say("[ad] interstitial shown"); } }
    }
}

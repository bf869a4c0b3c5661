namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// An interface for the communication of Ad Loader in common client.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// The ad failed to load callback.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// The custom native template ad loaded callback.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads an ad to a Native Ads.
        /// </summary>
        /// <param name="request">The request to load an ad.</param>
        void LoadAd(AdRequest request);
    }
}

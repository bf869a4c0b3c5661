namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// An interface for the communication of interstitial and plugins and other common code.
    /// </summary>
    public interface IInterstitialClient
    {
        #region Interstitial callback handlers

        /// <summary>
        /// The ad load callback.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// The ad failed to load callback.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// The ad opening full screen content.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// The ad closed the full screen content.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// The ad click caused the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        /// <summary>
        /// Creates the interstitial ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads the ad.
        /// </summary>
        /// <param name="request">The request to load an ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Determines whether the interstitial ad is loaded.
        /// </summary>
        /// <returns><c>true</c> if the interstitial ad is loaded; otherwise, <c>false</c>.</returns>
        bool IsLoaded();

        /// <summary>
        /// Displays the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad. The interstitial ad will be hidden from the
        /// user if it was being shown. Use this method to mark an interstitial ad as
        /// no longer needed when you are finished with it.
        /// </summary>
        void DestroyInterstitial();
    }
}

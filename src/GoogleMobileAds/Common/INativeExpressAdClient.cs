namespace GoogleMobileAds.Common {
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// An interface for the communication of NativeExpressAdView and plugins and other common code.
    /// </summary>
    public interface INativeExpressAdClient {
        #region NativeExpressAdView callback handlers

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
        /// Creates the native express ad view.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        /// <param name="adSize">The ad size.</param>
        /// <param name="position">The position of the banner.</param>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Create and display banner at provided coordinates
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        /// <param name="adSize">Ad size.</param>
        /// <param name="x">Pixel x-coordinate</param>
        /// <param name="y">Pixel y-coordinate</param>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// Loads an ad to the native express ad view.
        /// </summary>
        /// <param name="request">The request to load an add.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Displays the native express ad view.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides the native express ad view.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Permanently removes view from visibility on the screen
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A container for static methods that accesses the Google Mobile Ads SDK.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Google Mobile Ads SDK.
        /// </summary>
        /// <param name="appId">Ad App ID.</param>
        void Initialize(string appId);
    }
}

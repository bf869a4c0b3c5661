namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// An interface for the communication of Ad Loader with Native Ads in common client.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template id of the adloader of a Custom Template Ad.
        /// </summary>
        /// <returns>The native template id for a adloader of a Custom Native Ad</returns>
        string GetTemplateId();

        /// <summary>
        /// For a given native ad, see if the image represented by the key,
        /// if one exists, can be retrieved as a byte array.
        /// </summary>
        /// <param name="key">The key of the image asset.</param>
        /// <returns>The byte array representation of the image for the given asset.</returns>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the names of all assets available for the ad.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// For a given native ad, see if the text representation exists
        /// for a given asset, if it exists.
        /// 
        /// Inputs:
        /// key - The corresponding key used for the text that you would like.
        /// Returns the string if that asset exists, otherwise an empty string
        /// </summary>
        /// <param name="key">The key of the text asset.</param>
        /// <returns>The text asset associated with the key given.</returns>
        string GetText(string key);

        /// <summary>
        /// Performs a click on the given asset of the native ad.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// For a given native ad, update that it has been shown.
        /// </summary>
        void RecordImpression();
    }
}

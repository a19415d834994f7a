using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface describing an <c>AdLoader</c> client.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Invoked for an <c>AdLoader</c> when it fails to receive an ad.
        /// </summary>
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Invoked when a custom native ad is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs>
          OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads the specified <see cref="AdRequest"/> to obtain an ad.
        /// </summary>
        /// <param name="request">The <see cref="AdRequest"/> used to load an ad.
        /// </param>
        void LoadAd(AdRequest request);
    }
}

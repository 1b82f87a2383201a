using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The AdLoader client interface.
    /// </summary>
    public interface IAdLoaderClient
    {
#pragma warning disable 1591
        /// <summary>
        /// One of the two events fires for each LoadAd request: a loaded custom template ad or a
        /// load failure.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore 1591

        /// <summary>
        /// Loads the ad with the specified request.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}

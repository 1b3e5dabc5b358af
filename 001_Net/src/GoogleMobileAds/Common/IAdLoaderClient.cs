using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for client which forwards the native loader calls to the underlying native implmentation.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// LoadAd returns nothing, so its outcome arrives through these events.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}

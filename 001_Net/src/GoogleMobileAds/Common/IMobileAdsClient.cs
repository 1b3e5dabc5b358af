namespace GoogleMobileAds.Common
{
    // Defines the client which forwards the MobileAds calls to the underlying native
    // implementation.
    public interface IMobileAdsClient
    {
        /// Initialize the Mobile Ads SDK.
        void Initialize(string appId);

        /// Sets the global app volume.
        void SetApplicationVolume(float volume);

        /// Sets the global mute state.
        void SetApplicationMuted(bool muted);

        /// Sets whether or not the app should pause (only) *game audio* (volume = 0.0f)
        /// when the app goes into the background on iOS.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}

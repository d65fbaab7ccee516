using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A platform bridge for one interstitial. Create it, load it and check IsLoaded before showing
    /// it.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an InterstitialAd.
        void CreateInterstitialAd(string adUnitId);

        // Calls load an InterstitialAd from the native code
        void LoadAd(AdRequest request);

        // Gets a bool from the native code indicating whether or not an interstitial
        // ad has been loaded.
        bool IsLoaded();

        // Shows the InterstitialAd.
        void ShowInterstitial();

        // Destroys the InterstitialAd.
        void DestroyInterstitial();
    }
}

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A platform bridge for one banner. CreateBannerView comes before LoadAd, Show or Hide.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates an adview, allowing control over auto refreshing and positioning
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// Calls load ad from the native code
        void LoadAd(AdRequest request);

        // Shows the adview on the screen
        void ShowBannerView();

        // Hides the adview from the screen
        void HideBannerView();

        // Destroys the adview
        void DestroyBannerView();
    }
}

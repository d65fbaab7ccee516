namespace GoogleMobileAds.Common
{
    // This interface is implemented by both banner and interstitial ads. It provides
    // the language bridge access to all of the ad lifecycle events.
    internal interface IAdListener
    {
        // Called when an ad request has successfully loaded.
        void FireAdLoaded();

        // Called when an ad request failed to load.
        void FireAdFailedToLoad(string message);

        // Called when an ad is shown.
        void FireAdOpened();

        // Called when the user is about to return to the app after tapping on an ad.
        void FireAdClosing();

        // Called when the ad is closed.
        void FireAdClosed();

        // Called when the ad click caused the user to leave the application.
        void FireAdLeftApplication();
    }
}

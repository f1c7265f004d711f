using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This is the interface for listening to ad events. The methods in this
    /// interface are called when app events occur in the GoogleMobileAdsPluginClient
    /// component.
    /// </summary>
    interface IAdListener
    {
        // Called when an ad finished fetching.
        void FireAdLoaded();

        // Called when an ad request failed.
        // @param message A description of the error.
        void FireAdFailedToLoad(String message);

        // Called when a click is recorded for an ad.
        void FireAdOpened();

        // Called when the user is about to return to the application after clicking
        // on an ad.
        void FireAdClosing();

        // Called when the user returned from the app after an ad has been clicked.
        void FireAdClosed();

        // Called when an ad opens an overlay that covers the screen.
        void FireAdLeftApplication();
    }
}

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitialAd.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitialAd.
        void LoadAd(AdRequest request);

        // Checks if the interstitialAd is loaded.
        bool IsLoaded();

        // Display an interstitialAd if one is available and any error otherwise.
        void ShowInterstitial();

        // Remove an interstitial object.
        void DestroyInterstitial();

        /// <summary>
        /// Registers the purchase callbacks and the Android public key that purchases made from
        /// this interstitial are checked against.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// One client drives a single banner view. It is created first, then loaded, shown or hidden,
    /// and finally destroyed.
    /// </summary>
    interface IGoogleMobileAdsBannerClient
    {
        // Creates the bannerAd.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads the bannerAd.
        void LoadAd(AdRequest request);

        // Shows the bannerAd when there is a banner ad available and any error
        // otherwise
        void ShowBannerView();

        // Hides the bannerAd while maintaining ability to reshow it by calling show.
        void HideBannerView();

        // Remove a bannerView object.
        void DestroyBannerView();
    }
}

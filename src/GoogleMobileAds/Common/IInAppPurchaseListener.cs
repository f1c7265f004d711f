using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Common-layer counterpart of IInAppPurchaseHandler. Its two methods mirror
    /// OnInAppPurchaseFinished and IsValidPurchase.
    /// </summary>
    interface IInAppPurchaseListener
    {
        // Called when an in app purchase finished.
        // @param result The instance of IInAppPurchaseResult containing in app
        //     purchase information.
        void FireOnInAppPurchaseFinished(GoogleMobileAds.Api.IInAppPurchaseResult
            result);

        // Called before the purchase information is displayed to the user.
        // @return A boolean value that determine whether to proceed.
        bool FireIsValidPurchase(String sku);
    }
}

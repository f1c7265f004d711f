namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implemented by the app. IsValidPurchase is asked first. Only when it returns true can
    /// OnInAppPurchaseFinished follow. AndroidPublicKey must match the key from the developer
    /// console, or forged-purchase checks fail.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// This method is invoked when an in-app purchase finishes on a specific
        /// package.  This can be used to finish transactions, credit a user's
        /// profile, etc.  At this point your application may determine whether the
        /// user is eligible for a refund, so the SKU and any associated information
        /// to finish the purchase may either be saved from IsValidPurchase or
        /// persisted separately.
        /// </summary>
        /// <param name="result"></param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// This is called before the purchase information is displayed to the user.
        /// If the method returns false, the purchase is aborted.
        /// If the method returns true, the purchase information is displayed and
        /// onInAppPurchaseFinished will be called if they make a purchase.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// This is the Android base64EncodedPublicKey formatted public key you can
        /// get from the Android developer console. This key is used to check
        /// purchases against a purchase forgery.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An instance of this interface is returned on an in app purchase event.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// This specifies to the plugin that the transaction process has finished and
        /// the transaction object should be disposed.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// This is the identifier you used for the purchase on your in app billing
        /// account. If you use Google Play and a test purchase is made, there is no
        /// need to set it.
        /// </summary>
        string ProductId { get; }
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A request for an ad, handed to a client's LoadAd.
    /// </summary>
    public class AdRequest
    {
    }
}

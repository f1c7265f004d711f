namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies an user's gender information for an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first member, so a default Gender is Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions where the Banner Ad can be displayed on the
    /// screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is the first member, so a default AdPosition is Top.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}

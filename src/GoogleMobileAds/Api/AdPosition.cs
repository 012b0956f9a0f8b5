namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enumeration for the various ad positions.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is 0, so it is the default value.
        /// </summary>
        Top,
        Bottom
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender for a publisher-provided targeting information.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset value carries no gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}

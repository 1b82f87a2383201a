namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender associated with ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown. This is the default setting.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male.
        /// </summary>
        Male,

        /// <summary>
        /// Female.
        /// </summary>
        Female,
    }
}

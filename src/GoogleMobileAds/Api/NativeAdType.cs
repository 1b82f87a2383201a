namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This is the only member, so it is also the default value 0.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A Native ad with a custom template.
        /// </summary>
        CustomTemplate,
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad types supported by the AdMob native express API.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, so it is also the default value.
        /// </summary>
        CustomTemplate,
    }
}

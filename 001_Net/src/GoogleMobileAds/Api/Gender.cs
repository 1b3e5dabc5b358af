namespace GoogleMobileAds.Api
{
    // Gender values used with AdRequestbuilder.SetGender
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a request with no gender set reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}

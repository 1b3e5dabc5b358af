/*
 * CustomTemplate, value 0, is the only native ad kind here.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}

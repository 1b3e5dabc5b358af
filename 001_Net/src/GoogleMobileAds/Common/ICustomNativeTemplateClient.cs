using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Interface for client which forwards the native template ad calls to the underlying native
    // implmentation.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Image assets come back as raw bytes and the caller must decode them.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Lists the asset names that GetText and GetImageByteArray accept.
        /// </summary>
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}

/*
 * Response models for ad status and ad rewards. Both carry a count and a last-receive time, and
 * that time stays DateTime.MinValue when the response omits it.
 */
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class StatusAdsModel : DefaultResponseModel
    {
        public int Count;
        public DateTime LastReceive = DateTime.MinValue;
    }

    [Serializable]
    public class RewardAdsModel : DefaultResponseModel
    {
        public NumericPlayerInfoModel NumericPlayerInfo;
        public int Count;
        public DateTime LastReceive = DateTime.MinValue;
    }
}

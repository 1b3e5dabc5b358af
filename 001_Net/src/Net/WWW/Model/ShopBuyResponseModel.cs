/*
 * Response model for a shop purchase. Battery and EmptyCube stay -1 when the response omits them,
 * the same convention as RewardMissionModel.
 */
using Common;
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class ShopBuyResponseModel : DefaultResponseModel
    {
        public int ListId;
        public int ProductId;
        public ShopHistoryItem History;
        public NumericPlayerInfoModel NumericPlayerInfo;
        public int Battery = -1;
        public int EmptyCube = -1;
    }
}

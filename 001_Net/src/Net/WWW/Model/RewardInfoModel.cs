/*
 * Serializable reward state: reward table id and index, gold and orb counts, and a free-orb open
 * time.
 */
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class RewardInfoModel
    {
        public int RewardTableId;
        public int RewardTableIndex;
        public int WinRewardGoldCount;
        public int WinRewardOrbCount;
        public int ElixirOrbCount;
        public DateTime FreeOrbOpenTime;
    }
}

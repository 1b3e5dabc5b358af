/*
 * Response model with a monster's id, count and level, a level-up flag, and numeric player info.
 */
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class MonsterLevelUpResult : DefaultResponseModel
    {
        public int MonsterId;
        public int MonsterCount;
        public int MonsterLevel;
        public bool IsLevelUp;
        public NumericPlayerInfoModel NumericPlayerInfo;
    }
}

/*
 * Player profile split into two parts. The numeric values (level, experience, gold, elixir, jewel)
 * sit in NumericPlayerInfoModel, which many other responses also return on their own.
 * PlayerInfoModel holds the descriptive fields and embeds the numeric part.
 */
using System;
using Common;

namespace Net.WWW.Model
{
    [Serializable]
    public class NumericPlayerInfoModel
    {
        public int Level;
        public int Exp = 0;
        public int Gold = 0;
        public int Elixir = 0;
        public int Jewel = 0;
    }

    [Serializable]
    public class PlayerInfoModel
    {
        public string Nickname;
        public int UsingDeck;
        public int SummonerId;
        public int Timezone;
        public string Country;

        public NumericPlayerInfoModel NumericPlayerInfo;
    }
}

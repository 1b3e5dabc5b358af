/*
 * Per-level elixir values for a summoner skill, exposed to static-data lookup through a Key that
 * simply returns Level.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class SummonerSkillLevelUpInfo : IStaticData<int>
    {
        public int Level;
        public int NeedElixir;
        public int PutElixir;

        public int Key
        {
            get
            {
                return Level;
            }
        }
    }
}

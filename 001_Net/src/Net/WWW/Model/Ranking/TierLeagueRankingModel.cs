/*
 * Ranking responses. The ranking list arrives as rows of strings, and the reward response returns
 * an elo value and a completed mission entry.
 */
using System;
using System.Collections.Generic;

namespace Net.WWW.Model.Ranking
{
    [Serializable]
    public class TierLeagueRankingModel : DefaultResponseModel
    {
        public List<List<string>> list;
    }

    [Serializable]
    public class RewardTierLeagueRankingModel : DefaultResponseModel
    {
        public int Elo;
        public CompletedMissionModel CompletedMission;
    }
}

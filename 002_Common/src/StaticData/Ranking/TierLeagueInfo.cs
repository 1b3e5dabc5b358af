/*
 * League schedule and ranking data: a start time with a period in minutes, a list of grades each
 * paired with an Elo value, and per-grade reward ids, each with an Elo to migrate to.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.Ranking
{
	[Serializable]
	public class TierLeagueInfoData
	{
		public DateTime StartTime;
		public int PeriodMins;
	}

	[Serializable]
	public class TierLeagueGradeInfo
	{
		public int Elo;
		public ConsumeGrade Grade;
	}

	[Serializable]
	public class TierLeagueRewardInfo
	{
		public ConsumeGrade Grade;
		public int RewardId;
		public int MigrateElo;
	}

	[Serializable]
	public class TierLeagueInfo
	{
		public TierLeagueInfoData LeagueInfo;
		public List<TierLeagueGradeInfo> Grades;
		public List<TierLeagueRewardInfo> Rewards;
	}
}

/*
 * Per-level match reward limits looked up by Level through Key, plus EloInfoData, a level-to-Elo
 * pair that EloInfo lists.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.MysticOrbLevelTable
{
	[Serializable]
	public class DailyRewardLimitInfo : IStaticData<int>
	{
		public int Level;

		public int MatchElixir;

		public int MatchWinGold;

		public int MatchHpElixir;

		public int Key => Level;
	}

	[Serializable]
	public class EloInfoData
	{
		public int Level;
		public int Elo;
	}
}

/*
 * Per-level gold and elixir rewards, held in one list for wins and one for completion.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData.Mission
{
	[Serializable]
	public class WinEloMatchRewardInfo
	{
		public List<RewardData> WinReward;
		public List<RewardData> CompleteReward;

		[Serializable]
		public class RewardData
		{
			public int Level;
			public int Gold;
			public int Elixir;
		}
	}
}

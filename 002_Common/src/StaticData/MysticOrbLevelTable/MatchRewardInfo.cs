/*
 * Reward record keyed by Level, with no other fields here.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.MysticOrbLevelTable
{
	[Serializable]
	public class MatchRewardInfo : IStaticData<int>
	{
		public int Level;

		public int Key
		{
			get
			{
				return Level;
			}
		}
	}
}

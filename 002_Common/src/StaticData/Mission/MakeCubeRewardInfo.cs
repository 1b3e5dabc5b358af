/*
 * Links a level to a mission reward id, with Level used as the lookup Key.
 */
using System;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.Mission
{
	[Serializable]
	public class MakeCubeRewardInfo : IStaticData<int>
	{
		public int Key
		{
			get
			{
				return Level;
			}
		}

		public int Level;
		public int MissionRewardId;
	}
}

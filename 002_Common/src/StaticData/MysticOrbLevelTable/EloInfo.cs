/*
 * Wraps the list of level-to-Elo pairs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData.MysticOrbLevelTable
{
	[Serializable]
	public class EloInfo
	{
		public List<EloInfoData> items;
	}
}

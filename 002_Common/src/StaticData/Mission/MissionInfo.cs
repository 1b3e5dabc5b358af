/*
 * Abstract base for mission records, registered with XmlInclude and MessagePack Union so that
 * lobby, arena and AI-match missions round-trip as the right subclass. The Union tags 0 to 2 are
 * part of the binary format.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.Mission
{
	[Serializable]
	[XmlType("MissionInfo")]
	[XmlInclude(typeof(LobbyMissionInfo))]
	[XmlInclude(typeof(ArenaMissionInfo))]
	[XmlInclude(typeof(AIMatchMissionInfo))]
	[Union(0, typeof(LobbyMissionInfo))]
	[Union(1, typeof(ArenaMissionInfo))]
	[Union(2, typeof(AIMatchMissionInfo))]
	public abstract class MissionInfo : IntegerKeyData
	{
		/// <summary>
		/// 미션 활성 조건 항목
		/// </summary>
		[Serializable]
		public class ActivateCondition
		{
			/// <summary>
			/// Both are XML attributes, and Param is kept as an unparsed string.
			/// </summary>
			[XmlAttribute]
			public MissionActivateConditionType Type;
			[XmlAttribute]
			public string Param;
		}

		/// <summary>
		/// 미션 활성 조건 리스트
		/// </summary>
		[XmlElement("ActivateCondition")]
		public List<ActivateCondition> ActivateConditions = new List<ActivateCondition>();
	}

	/// <summary>
	/// 로비 미션 정보
	/// </summary>
	[Serializable]
	public class LobbyMissionInfo : MissionInfo
	{

	}
}

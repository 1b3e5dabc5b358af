/*
 * Integer-keyed reward bundle: gold, elixir, jewels, disc capsules, cubes by grade and count,
 * battery, and a reward type.
 */
using System;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.Mission
{
	/// <summary>
	/// 보상 지급
	/// </summary>
	[Serializable]
	public class MissionRewardInfo : IntegerKeyData
	{
		public int Gold;
		public int Elixir;
		public int Jewel;
		public int DiscCapsuleId;
		public int DiscCapsuleCount;
		public ConsumeGrade CubeGrade;
		public int CubeCount;
		public int EmptyCube;		// 미션보상 카드 드랍
		public int Battery;
		public MissionRewardType Type;
	}
}

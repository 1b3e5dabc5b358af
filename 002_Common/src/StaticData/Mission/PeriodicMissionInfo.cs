/*
 * Integer-keyed settings for a repeating mission: its type, repeat count, interval and accumulate
 * count.
 */
using System;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.Mission
{
	/// <summary>
	/// 주기적 미션 정보
	/// </summary>
	[Serializable]
	public class PeriodicMissionInfo : IntegerKeyData
	{
		public PeriodMissionType Type;
		public int RepeatCount;
		public int Interval;
		public int AccumulateCount;
	}
}

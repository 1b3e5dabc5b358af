/*
 * Integer-keyed actor stat rows holding hit points and hit damage values.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Actor
{
	[Serializable]
	public class ActorTable : IntegerKeyTable
	{
		public Int32 Hp;
		public Int32 HitDamage;
		public int SummonerHitDamage;
		public int ReduceSummonerHpWhenDead;  	// 사망시 소환사의 HP 감소량
	}
}

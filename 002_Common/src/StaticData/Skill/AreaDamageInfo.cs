/*
 * Holds the serialized settings for one area-damage effect: its radius, separate damage
 * percentages for actors and summoners, and its effect header.
 */
namespace Common.StaticData.Skill
{
	[System.Serializable]
	public class AreaDamageInfo
	{
		public float Radius;
		public float PercentDamageForActor;
		public float PercentDamageForSummoner;
		public VAHeader EffectPath;
	}
}

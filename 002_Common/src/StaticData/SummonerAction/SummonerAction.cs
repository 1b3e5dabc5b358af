/*
 * Defines the summoner action records, whose only subclass here is NearAttack. It is registered
 * with XmlSerializer and with a MessagePack union keyed by Types.SummonerActionType, so stored
 * data comes back as the concrete subclass.
 */
using System.Xml.Serialization;

namespace Common.StaticData.SummonerAction
{
	[System.Serializable]
	[XmlInclude(typeof(NearAttack))]
	[XmlType("SummonerActionInfo")]
	[MessagePack.Union((int)Types.SummonerActionType.NearAttack, typeof(NearAttack))]
	public abstract class SummonerActionInfo : IntegerKeyData
	{
		public Types.DamageType DamageType; // NearAttack
		/// <summary>
		/// Created up front so ClientInfo stays non-null even when the data omits it.
		/// </summary>
		public SummonerActionClientInfo ClientInfo = new SummonerActionClientInfo();
	}

	[System.Serializable]
	[XmlType("NearAttack")]
	public class NearAttack : SummonerActionInfo
	{

		public float StartTime;
		public float WaitTime;
	}

	[System.Serializable]
	public class SummonerActionClientInfo // 클라이언트에서만 필요한 정보
	{
		public string ThumbnailSpriteName;
		public Action.ActionRotateInfo RotateInfo = new Action.ActionRotateInfo();
		public string HitActorShakeId;
		public string HitCameraShakeId;
		public VAHeader HitEffectPath;
		public VAHeader RangeEffectPath;
		public HitFreezeInfo FreezeInfo;
		public float AnimationStartTime;
	}

	/// <summary>
	/// Pairs each integer key from IntegerKeyTable with a single Damage value.
	/// </summary>
	public class SummonerActionParam : IntegerKeyTable
	{
		public float Damage;
	}
}

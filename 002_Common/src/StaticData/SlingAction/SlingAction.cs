/*
 * Declares the sling action records: an abstract base with the fields every action shares, and one
 * subclass per action kind that adds its own hit data. The base carries two parallel polymorphism
 * maps, XmlInclude for XmlSerializer and MessagePack.Union keyed by Types.ActionType. Either
 * format therefore restores a stored action as its concrete subclass, and a new subclass needs an
 * entry in both. Each subclass reports HitCount, the total hits computed from its own hit infos.
 * HitCountUsingTooltip is the figure the tooltip uses, and it equals HitCount unless a subclass
 * overrides it.
 */
using Common.Logic;
using Common.StaticData.Action;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Common.StaticData.SlingAction
{
	// Union keys are the ActionType values cast to int and written into packed data, so
	// renumbering that enum changes how existing packed data is read. TouchAddBuff is registered
	// under ActionType.TouchBuff.
	[System.Serializable]
	[XmlInclude(typeof(Slash))]
	[XmlInclude(typeof(Bomb))]
	[XmlInclude(typeof(ChainSlash))]
	[XmlInclude(typeof(Laser))]
	[XmlInclude(typeof(Rush))]
	[XmlInclude(typeof(SummonMinion))]
	[XmlInclude(typeof(GrabMove))]
	[XmlInclude(typeof(LockOnLaser))]
	[XmlInclude(typeof(MpGain))]
	[XmlInclude(typeof(PushArea))]
	[XmlInclude(typeof(TouchAddBuff))]
	[XmlInclude(typeof(GiveShield))]
	[XmlInclude(typeof(Missile))]
	[XmlInclude(typeof(ShotMonster))]
	[XmlType("SlingActionInfo")]
	[MessagePack.Union((int)Types.ActionType.Slash, typeof(Slash))]
	[MessagePack.Union((int)Types.ActionType.Bomb, typeof(Bomb))]
	[MessagePack.Union((int)Types.ActionType.ChainSlash, typeof(ChainSlash))]
	[MessagePack.Union((int)Types.ActionType.Laser, typeof(Laser))]
	[MessagePack.Union((int)Types.ActionType.Rush, typeof(Rush))]
	[MessagePack.Union((int)Types.ActionType.SummonMinion, typeof(SummonMinion))]
	[MessagePack.Union((int)Types.ActionType.GrabMove, typeof(GrabMove))]
	[MessagePack.Union((int)Types.ActionType.LockOnLaser, typeof(LockOnLaser))]
	[MessagePack.Union((int)Types.ActionType.MpGain, typeof(MpGain))]
	[MessagePack.Union((int)Types.ActionType.PushArea, typeof(PushArea))]
	[MessagePack.Union((int)Types.ActionType.TouchBuff, typeof(TouchAddBuff))]
	[MessagePack.Union((int)Types.ActionType.GiveShield, typeof(GiveShield))]
	[MessagePack.Union((int)Types.ActionType.Missile, typeof(Missile))]
	[MessagePack.Union((int)Types.ActionType.ShotMonster, typeof(ShotMonster))]
	public abstract class SlingActionInfo : IntegerKeyData
	{
		public Types.ActionTableType TableType;	// SlingAction, SkillAction
		public Types.DamageType DamageType; // Bomb, ChainSlash, LockOnLaser, Slash
		public bool IsMovingAction; // Bomb, Laser, Slash, LockOnLaser, Rush
		public HitFreezeInfo FreezeInfo; // Bomb, Laser, Slash, LockOnLaser, Rush
		/// <summary>
		/// Abstract, so every action kind must state its hit total; kinds with nothing to hit
		/// return a constant 0.
		/// </summary>
		public abstract int HitCount { get; }
		public virtual int HitCountUsingTooltip { get => HitCount; }
		/// <summary>
		/// Both this field and ClientInfo are created in their initializers, so an action whose
		/// data omits them still holds non-null objects.
		/// </summary>
		public ActionRotateInfo RotateInfo = new ActionRotateInfo();
		public SlingActionClientInfo ClientInfo = new SlingActionClientInfo();
	}

	[System.Serializable]
	public class SlingActionClientInfo // 클라이언트에서만 필요한 정보
	{
		public string ActionMessage;
		public string HitActorShakeId;
		public string HitCameraShakeId;
		public string NoHitCameraShakeId;
		public VAHeader ReadyEffectPath;
		public VAHeader BodyEffectPath;
		public VAHeader StrongBodyEffectPath;
		public VAHeader ActivateEffectPath;
		public VAHeader StrongActivateEffectPath;
		public VAHeader HitEffectPath;
		public VAHeader StrongHitEffectPath;
		public float AnimationStartTime;
		public bool AnimationPlayingWhenHit; // 피격시에 사용한 애니메이션의 시전 종료 시점부터 시작해야함.
		public bool IsLoopAnimation;
	}

	public class SlingActionParam : ComboActionParamKeyTable
	{
		public float SummonerValue;
		public float MonsterValue;
	}

	[System.Serializable]
	[XmlType("Slash")]
	public class Slash : SlingActionInfo
	{
		public DistanceHitInfo HitInfo; // Slash
		/// <summary>
		/// Reads straight from HitInfo, so HitInfo has to be set before HitCount is asked for.
		/// </summary>
		public override int HitCount => HitInfo.MaxHitCount;

	}

	[System.Serializable]
	[XmlType("Bomb")]
	public class Bomb : SlingActionInfo
	{
		/// <summary>
		/// Sums every splash. Two splashes with MaxHitCount 3 and 2 give 5, while the tooltip count
		/// below shows only the first splash, 3. An empty list gives 0 for both.
		/// </summary>
		public override int HitCount => this.SplashInfos.Sum(info => info.MaxHitCount);
		public override int HitCountUsingTooltip => this.SplashInfos.Count == 0 ? 0 : this.SplashInfos[0].MaxHitCount;
		[XmlElement("SplashInfo")]
		public List<SplashInfo> SplashInfos = new List<SplashInfo>(); // Bomb
		/// <summary>
		/// Defaults to 1 when the data omits it; the same holds for MpGain and Missile below.
		/// </summary>
		public int MaxActivateCount = 1; // Bomb
	}

	[System.Serializable]
	[XmlType("LockOnLaser")]
	public class LockOnLaser : SlingActionInfo
	{
		public LaserInfo LaserInfo; // LockOnLaser
		public override int HitCount => LaserInfo.MaxHitCount;

	}

	[System.Serializable]
	[XmlType("ChainSlash")]
	public class ChainSlash : SlingActionInfo, IPercentDamagable
	{
		public DistanceHitInfo HitInfo;	// ChainSlash
		public float ReturnDistance; // ChainSlash
		public int MaxChainCount; // ChainSlash
		public float PercentDamageForActor; // ChainSlash
		public float PercentDamageForSummoner; // ChainSlash

		/// <summary>
		/// The IPercentDamagable members hand back the stored percentage fields unchanged.
		/// </summary>
		public float GetPercentDamageForActor()
		{
			return PercentDamageForActor;
		}
		public float GetPercentDamageForSummoner()
		{
			return PercentDamageForSummoner;
		}
		/// <summary>
		/// Multiplies per-hit count by chain length: 4 chains with MaxHitCount 2 give 8, while the
		/// tooltip reports just the single-link count, 2.
		/// </summary>
		public override int HitCount => MaxChainCount * HitInfo.MaxHitCount;
		public override int HitCountUsingTooltip => HitInfo.MaxHitCount;

	}

	[System.Serializable]
	[XmlType("Laser")]
	public class Laser : SlingActionInfo
	{
		/// <summary>
		/// Same pattern as Bomb. Lasers with 2, 2 and 1 hits total 5, the tooltip shows the first
		/// laser's 2, and an empty list yields 0.
		/// </summary>
		public override int HitCount => this.LaserInfos.Sum(info => info.MaxHitCount);

		public override int HitCountUsingTooltip => this.LaserInfos.Count == 0 ? 0 : this.LaserInfos[0].MaxHitCount;

		[XmlElement("LaserInfo")]
		public List<LaserInfo> LaserInfos = new List<LaserInfo>(); // Laser
	}

	[System.Serializable]
	[XmlType("Rush")]
	public class Rush : SlingActionInfo
	{
		public RushInfo RushInfo; // Rush
		/// <summary>
		/// Counts one hit for the rush itself plus its splash, so a splash MaxHitCount of 3 gives
		/// 4. RushInfo and its SplashInfo must both be set.
		/// </summary>
		public override int HitCount => 1 + RushInfo.SplashInfo.MaxHitCount;
	}

	[System.Serializable]
	[XmlType("SummonMinion")]
	public class SummonMinion : SlingActionInfo
	{
		public int AliveTurn; // SummonMinion
		public override int HitCount => 0;
		[XmlElement("SummonInfo")]
		public List<SummonMinionInfo> SummonInfos; // SummonMinion
	}

	[System.Serializable]
	[XmlType("GrabMove")]
	public class GrabMove : SlingActionInfo
	{
		public float StartTime; // GrabMove
		public float ThrowSpeed; // GrabMove
		public float DelayTime; // GrabMove
		public float PullingSpeed; // GrabMove
		public Vector3 Offset; // GrabMove
		public override int HitCount => 0;
	}

	[System.Serializable]
	[XmlType("MpGain")]
	public class MpGain : SlingActionInfo
	{
		public int MpAmount; // MpGain
		public override int HitCount => 0;
		public int MaxActivateCount = 1; // MpGain

	}

	[System.Serializable]
	[XmlType("PushArea")]
	public class PushArea : SlingActionInfo
	{
		public int TooltipHitcount;
		[XmlElement("PushAreaInfo")]
		public List<PushAreaInfo> PushAreaInfos;
		/// <summary>
		/// Taken from the TooltipHitcount data field rather than derived from PushAreaInfos. Since
		/// HitCountUsingTooltip is not overridden, both counts return that stored number.
		/// </summary>
		public override int HitCount => TooltipHitcount;

	}

	[System.Serializable]
	[XmlType("GiveShield")]
	public class GiveShield : SlingActionInfo
	{
		public int MaxCount;
		public int ShieldAliveTurn;
		public override int HitCount => 0;
	}

	[System.Serializable]
	[XmlType("TouchAddBuff")]
	public class TouchAddBuff : SlingActionInfo
	{
		public string BuffId;
		public override int HitCount => 0;	// 버프는 적중으로 카운트하지 않음.
	}

	[System.Serializable]
	[XmlType("Missile")]
	public class Missile : SlingActionInfo
	{
		[XmlElement("MissileInfo")]
		public List<MissileInfo> MissileInfos = new List<MissileInfo>();
		public int MaxActivateCount = 1;
		/// <summary>
		/// Each missile counts one hit plus all of its splash hits. A missile with one 2-hit splash
		/// plus a missile with no splashes gives (1+2)+(1+0) = 4.
		/// </summary>
		public override int HitCount => MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount));
		/// <summary>
		/// Looks only at the first missile. With no missiles it gives 0, with no splashes 1,
		/// otherwise its first splash's MaxHitCount plus one, so the example above shows 3.
		/// </summary>
		public override int HitCountUsingTooltip => MissileInfos.Count == 0 ? 0 : (MissileInfos[0].SplashInfos.Count == 0 ? 1 : MissileInfos[0].SplashInfos[0].MaxHitCount + 1);

	}

	[System.Serializable]
	[XmlType("ShotMonster")]
	public class ShotMonster : SlingActionInfo
	{
		public string BuffId;
		public override int HitCount => 0;
	}
}

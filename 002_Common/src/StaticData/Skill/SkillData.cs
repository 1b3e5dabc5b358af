/*
 * Defines one serializable static-data class per skill kind. Each class derives from SkillInfo and
 * holds only the numbers, buff ids and effect headers that skill reads. Where present, the XmlType
 * names fix the type names XmlSerializer writes and reads for each subclass; classes without one
 * use their class name. Each class overrides GetTooltipType to point the tooltip layer at the
 * Common.SkillTooltip type of the same name. That type is written fully qualified because the bare
 * name would resolve to the data class in this namespace. LockOnMissileWithDamageArea also exposes
 * its area percentages through IPercentDamagable.
 */
using Common.Logic;
using Common.SkillTooltip;
using Common.StaticData.Action;
using Common.StaticData.Actor;
using Common.StaticData.Skill.Projectile;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
	[System.Serializable]
	[XmlType("BoomShot")]
	public class BoomShot : SkillInfo
	{
		public float Radius;
		public VAHeader MarkingEffectPath;
		public VAHeader ExplosionEffectPath;
		public HitFreezeInfo ExplosionFreezeInfo;
		/// <summary>
		/// Created in the initializer so a BoomShot whose XML leaves out PushInfo still has a push
		/// setting to read. XmlSerializer only replaces it when the element is present. The Action
		/// prefix resolves to the Common.StaticData.Action namespace, not System.Action.
		/// </summary>
		public Action.PushInfo PushInfo = new Action.PushInfo();
		public bool IsFixedTarget = false;
		public IProjectileMove ActiveMoveObject;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.BoomShot);
	}

	[System.Serializable]
	[XmlType("ChainFireBall")]
	public class ChainFireBall : SkillInfo
	{
		public VAHeader MarkingEffectPath;
		public float DefaultDamageRate;
		public float DoubleHitDamageRate;
		public float TripleHitDamageRate;
		public float QuadraHitDamageRate;
		public float HitTime;
		/// <summary>
		/// Starts at -1, so a skill whose data leaves this element out keeps -1 rather than 0.
		/// Field initializers run before the deserializer fills the elements that are present.
		/// </summary>
		public int ChainAttackAnimationIndex = -1;
		public IProjectileMove ActiveMoveObject;

		public override Type GetTooltipType() => typeof(Common.SkillTooltip.ChainFireBall);
	}

	[System.Serializable]
	[XmlType("StatusDelta")]
	public class StatusDelta : SkillInfo
	{
		public string BuffId;
		public bool IsTeam;
		public IProjectileMove ActiveMoveObject;

		public override Type GetTooltipType() => typeof(Common.SkillTooltip.StatusDelta);
	}

	[System.Serializable]
	[XmlType("LockOnLaser")]
	public class LockOnLaser : SkillInfo
	{
		public VAHeader MarkingEffectPath;
		public float HitInterval;
		public float MaxHitCount;
		public float Radius;
		public float Length;
		public VAHeader EffectPath;
		/// <summary>
		/// Initialized for the same reason as BoomShot.PushInfo, so a missing element still leaves
		/// a PushInfo object in place.
		/// </summary>
		public Action.PushInfo PushInfo = new Action.PushInfo();
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.LockOnLaser);
	}

	[System.Serializable]
	[XmlType("MultiLockOnLaser")]
	public class MultiLockOnLaser : SkillInfo
	{
		/// <summary>
		/// XmlElement on a list writes each entry as a repeated LaserInfo element directly inside
		/// the skill element, with no wrapping list element. The list starts empty rather than
		/// null.
		/// </summary>
		[XmlElement("LaserInfo")]
		public List<Action.LaserInfo> LaserInfos = new List<Action.LaserInfo>();
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.MultiLockOnLaser);
	}

	[System.Serializable]
	[XmlType("NextTurn")]
	public class NextTurn : SkillInfo
	{
		public override Type GetTooltipType()
		{
			throw new NotImplementedException();
		}
	}

	[System.Serializable]
	[XmlType("ChainLightning")]
	public class ChainLightning : SkillInfo
	{
		public float HitInterval;
		public float MaxHitCount;
		public float Radius;
		public IProjectileMove ActiveMoveObject;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.ChainLightning);
	}

	[System.Serializable]
	[XmlType("SealComboAction")]
	public class SealComboAction : SkillInfo
	{
		public int AliveTurn;
		public float Damage;
		public bool IsSingleTarget;
		public float Radius;
		public int SealedTurn;
		public VAHeader MarkingEffectPath;
		public VAHeader AreaEffectPath;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.SealComboAction);
	}

	[System.Serializable]
	[XmlType("CounterAction")]
	public class CounterAction : SkillInfo
	{
		public int AliveTurn;
		public int ProjectileCount;
		public int MaxActiveCount;
		public float DamageReduceRate;
		public float CounterDamageRate;
		public IProjectileMove ActiveMoveObject;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	[XmlType("MonsterCounterAction")]
	public class MonsterCounterAction : SkillInfo
	{
		public int AliveTurn;
		public string BuffId;
		public int ShieldAliveTurn;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	/// <summary>
	/// Keeps one model scale per size step (small, medium, large) beside the move ids, buff id,
	/// freeze info and effect headers. No defaults are set here, so every value comes from the
	/// data.
	/// </summary>
	[System.Serializable]
	[XmlType("ChangeSize")]
	public class ChangeSize : SkillInfo
	{
		public int AliveTurn;
		public float DefenseSize;
		public PusingInfo PushingInfo;
		public float SmallModelScale;
		public float MediumModelScale;
		public float LargeModelScale;
		public int ParabolicMoveId;
		public int SlingMoveId;
		public string BuffId;
		public HitFreezeInfo ChangeSizeFreezeInfo;
		public VAHeader OverrideDefenderHitEffectPath;
		public VAHeader FreezeEffect;
		public VAHeader SizeUpEffect;
		public VAHeader SizeDownEffect;
		public bool IsSelfSealCombo;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.ChangeSize);
	}

	[System.Serializable]
	[XmlType("Tornado")]
	public class Tornado : SkillInfo
	{
		public float HitTime;
		public float Damage;
		public float Radius;
		public float HitInterval;
		public float Speed;
		public VAHeader MarkingEffectPath;
		public VAHeader EffectPath;
		public IProjectileMove ActiveMoveObject;
		/// <summary>
		/// Adds HitTime on top of the base processing time. With a base of 1.5 and a HitTime of 2,
		/// ProcessTime reports 3.5, so anything that times the skill through ProcessTime also
		/// covers HitTime.
		/// </summary>
		public override float ProcessTime { get => base.ProcessTime + HitTime; }
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.Tornado);
	}

	[System.Serializable]
	[XmlType("ElementSkillDamageRate")]
	public class ElementSkillDamageRate : SkillInfo
	{
		public int AliveTurn;
		public VAHeader SummonerEffectPath;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	[XmlType("TrollPotion")]
	public class TrollPotion : SkillInfo
	{
		public IProjectileMove ActiveMoveObject;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	[XmlType("OgrePotion")]
	public class OgrePotion : SkillInfo
	{
		public string BuffId;
		public VAHeader BuffEffectPath;
		public IProjectileMove ActiveMoveObject;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	[XmlType("PoisonArea")]
	public class PoisonArea : SkillInfo
	{
		public int AliveTurn;
		public float Radius;
		public float DampingSpeed;
		public VAHeader AreaEffectPath;
		public bool IsAttachTarget;
		public bool IsFinishWhenDead;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.PoisonArea);
	}

	[System.Serializable]
	[XmlType("GiveShield")]
	public class GiveShield : SkillInfo
	{
		public int ShieldAliveTurn;
		public IProjectileMove ActiveMoveObject;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	[XmlType("RestorePosition")]
	public class RestorePosition : SkillInfo
	{
		public VAHeader RestorePositionStartEffectPath;
		public VAHeader RestorePositionEndEffectPath;
		public float RestoreDelayTime;
		public float ModelHideDelayTime;
		public float ModelShowDelayTime;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.RestorePosition);
	}

	[System.Serializable]
	[XmlType("ExposeWeakPoint")]
	public class ExposeWeakPoint : SkillInfo
	{
		public VAHeader AttackerBodyEffectPath;
		public VAHeader WeakpointEffectPath;
		public Vector3 Offset;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	[XmlType("SummonerCounterTrap")]
	public class SummonerCounterTrap : SkillInfo
	{
		public int AliveTurn;
		public IProjectileMove ActiveMoveObject;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	[XmlType("SealComboActionTrap")]
	public class SealComboActionTrap : SkillInfo
	{
		public int AliveTurn;
		public int SealComboTurn;
		public VAHeader TargetSealEffectPath;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	/// <summary>
	/// Has no XmlType attribute, so XmlSerializer uses the class name SealSkillTrap as the type
	/// name. The classes below without the attribute behave the same way.
	/// </summary>
	[System.Serializable]
	public class SealSkillTrap : SkillInfo
	{
		public int AliveTurn;
		public int SealSkillTurn;
		public VAHeader TargetSealEffectPath;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	public class NeverDieTrap : SkillInfo
	{
		public int AliveTurn;
		public VAHeader MonsterEffectPath;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	public class KillStack : SkillInfo
	{
		public string BuffId;
		public VAHeader TargetEffect;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.KillStack);
	}

	[System.Serializable]
	[XmlType("ClientDummyTrap")]
	public class ClientDummyTrap : SkillInfo
	{
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	public class LockOnComboAction : SkillInfo
	{
		public int AliveTurn;
		public string BuffId;
		public VAHeader MarkingEffectPath;
		public VAHeader TargetEffectPath;
		/// <summary>
		/// Read from repeated ApplyComboActionType elements that sit directly in the skill element;
		/// unlike LaserInfos, it has no initializer.
		/// </summary>
		[XmlElement("ApplyComboActionType")]
		public List<string> ApplyComboActionTypes;

		public override Type GetTooltipType() => typeof(Common.SkillTooltip.LockOnComboAction);
	}

	[System.Serializable]
	public class HpDrain : SkillInfo
	{
		public int AliveTurn;
		public VAHeader HpRecoverEffectPath;
		public VAHeader TargetEffectPath;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.HpDrain);
	}

	[System.Serializable]
	public class PickShield : SkillInfo
	{
		public VAHeader ShieldAreaEffectPath;
		public int ShieldAliveTurn;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.PickShield);
	}

	[System.Serializable]
	public class LockOnMissile : SkillInfo
	{
		/// <summary>
		/// Each MissileInfo element in the data becomes one entry; the list has no wrapper element.
		/// </summary>
		[XmlElement("MissileInfo")]
		public List<Action.MissileInfo> MissileInfos;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.LockOnMissile);
	}

	[System.Serializable]
	public class PickMonsterHeal : SkillInfo
	{
		public VAHeader HealEffectPath;
		public string BuffId;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	/// <summary>
	/// Has the same fields as PoisonArea. Being a separate type gives it its own XML type name and
	/// its own GetTooltipType result.
	/// </summary>
	[System.Serializable]
	public class GravityArea : SkillInfo
	{
		public int AliveTurn;
		public float Radius;
		public float DampingSpeed;
		public VAHeader AreaEffectPath;
		public bool IsAttachTarget;
		public bool IsFinishWhenDead;
		public override Type GetTooltipType() => throw new NotImplementedException();
	}

	[System.Serializable]
	public class MiracleVision : SkillInfo
	{
		public int MaxBoundCount;
		public string BuffId;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.MiracleVision);
	}

	[System.Serializable]
	public class Betray : SkillInfo
	{
		public int AliveTurn;
		public string BuffId;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.Betray);
	}

	[System.Serializable]
	public class CountDownBomb : SkillInfo
	{
		public int DelayTurn;
		public float Radius;
		public VAHeader CountDownEffectPath;
		public VAHeader ExplosionEffectPath;
		public HitFreezeInfo ExplosionFreezeInfo;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.CountDownBomb);
	}

	[System.Serializable]
	public class DelayedComboAction : SkillInfo
	{
		/// <summary>
		/// Filled from repeated ExceptedMonsterId elements, each holding one integer id.
		/// </summary>
		[XmlElement("ExceptedMonsterId")]
		public List<int> ExcepedMonsterIds;
		public string BuffId;
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.DelayedComboAction);
	}

	/// <summary>
	/// Area percentages live in the nested AreaDamage object rather than on the class, so the
	/// interface methods below read through it.
	/// </summary>
	[System.Serializable]
	public class LockOnMissileWithDamageArea : SkillInfo, Action.IPercentDamagable
	{
		public Action.MissileInfo MissileInfo;
		public int AliveTurn;
		public AreaDamageInfo AreaDamage;

		/// <summary>
		/// With no AreaDamage set, the null-conditional access falls through to 0, so both
		/// percentages read as 0 instead of throwing.
		/// </summary>
		public float GetPercentDamageForActor()
		{
			return AreaDamage?.PercentDamageForActor ?? 0;
		}
		public float GetPercentDamageForSummoner()
		{
			return AreaDamage?.PercentDamageForSummoner ?? 0;
		}
		public override Type GetTooltipType() => typeof(Common.SkillTooltip.LockOnMissileWithDamageArea);
	}

	[System.Serializable]
	public class LightningManSkill : SkillInfo
	{
		/// <summary>
		/// A single shape reused by the Small, Medium and Large fields below, each of which holds
		/// its own instance pairing a move speed rate with a hit damping rate.
		/// </summary>
		[System.Serializable]
		public class MoveRateInfo
		{
			public float MoveSpeedRate;
			public float HitDampingRate;
		}
		public string DamagePenaltyBuffId;
		public MoveRateInfo SmallMoveRateInfo;
		public MoveRateInfo MediumMoveRateInfo;
		public MoveRateInfo LargeMoveRateInfo;
		public float AddNormalDamageRateWhenHit;
		/// <summary>
		/// Repeated HitCountDamageRate elements fill this list; the element type comes from
		/// DamageInfo.
		/// </summary>
		[XmlElement("HitCountDamageRate")]
		public List<DamageInfo.HitCountDamageRate> HitCountDamageRates;

		public override Type GetTooltipType() => typeof(Common.SkillTooltip.LightningManSkill);
	}

	[System.Serializable]
	[XmlType("AlchemistSkill")]
	public class AlchemistSkill : SkillInfo
	{
		public Action.ParabolicMissileInfo ParabolicMissile;
		public int AliveTurn;
		public float Radius;
		public string BuffId;
		public VAHeader AreaEffectPath;

		public override Type GetTooltipType() => typeof(Common.SkillTooltip.AlchemistSkill);
	}

	[System.Serializable]
	[XmlType("LightningRod")]
	public class LightningRod : SkillInfo
	{
		public int AliveTurn;
		public int MaxHitCount;
		public float AttackDelayTime;
		public VAHeader TargetEffectPath;
		public VAHeader AttackEffectPath;

		public override Type GetTooltipType() => typeof(Common.SkillTooltip.LightningRod);
	}

	[System.Serializable]
	[XmlType("PiratesSkill")]
	public class PiratesSkill : SkillInfo
	{
		public VAHeader TargetEffect;
		public Action.MissileInfo MissileInfo;
		/// <summary>
		/// Defaults to 1 when the data leaves the element out, since the initializer value survives
		/// deserialization of an absent element.
		/// </summary>
		public int ActivateTurnCount = 1;

		public override Type GetTooltipType() => typeof(Common.SkillTooltip.PiratesSkill);
	}
}

/*
 * Builds the numbers a skill tooltip shows for six skill kinds, each a subclass of ISkillTooltip
 * wrapping one static skill record with a level and a mono flag. The constructor keeps the record
 * in a typed _staticInfo field, and the getters read from it. AlchemistSkill, Betray and
 * ChangeSize take their ten damage figures from GetBuffTableValue using the skill's BuffId, and
 * they also look up a BuffInfo at construction. ChainLightning, ChainFireBall and BoomShot report
 * zero for every damage figure and fill their hit, count, radius or push values from their own
 * record. Getters that do not apply to a skill return 0, and ApplyMonsterIds returns null in all
 * six.
 */
using Common.StaticData;
using Common.StaticData.Action;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using System.Collections.Generic;

namespace Common.SkillTooltip
{
	/// <summary>
	/// Tooltip for a buff-driven skill: its damage modifiers come from the buff, while Radius and
	/// AliveTurn come from the skill record itself.
	/// </summary>
	public class AlchemistSkill : ISkillTooltip
	{
		/// <summary>
		/// Holds the constructor's record under its concrete skill type, so getters can read
		/// BuffId, Radius and AliveTurn directly.
		/// </summary>
		Common.StaticData.Skill.AlchemistSkill _staticInfo;
		BuffInfo _buffInfo;

		/// <summary>
		/// level and isMono are only stored into inherited fields here; no getter in this class
		/// reads them.
		/// </summary>
		public AlchemistSkill(Common.StaticData.Skill.AlchemistSkill info, int level, bool isMono)
		{
			dt = info;
			_staticInfo = info;
			_level = level;
			_isMono = isMono;
			// Must run after _staticInfo is assigned, because the lookup key is read from it. The
			// result is fetched once and is not looked up again later.
			_buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
		}

		/// <summary>
		/// Each damage getter passes the same BuffId with a different StatusType to the inherited
		/// GetBuffTableValue, so these ten figures follow the buff's data rather than any field of
		/// the skill record; for example, DamageReduceRate asks for StatusType.DamageReduceRate.
		/// </summary>
		public override float NormalAttackDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate);
			}
		}
		public override float AdditionalNormalAttackDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner);
			}
		}
		public override float AdditionalNormalAttackDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster);
			}
		}
		public override float SlingActionDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate);
			}
		}
		public override float AdditionalSlingActionDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner);
			}
		}
		public override float AdditionalSlingActionDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster);
			}
		}
		public override float ComboActionDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate);
			}
		}
		public override float AdditionalComboActionDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner);
			}
		}
		public override float AdditionalComboActionDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster);
			}
		}
		public override float DamageReduceRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate);
			}
		}
		/// <summary>
		/// Hit count, count, interval, push speed, shield duration and damping do not apply to this
		/// skill, so they report 0.
		/// </summary>
		public override float MaxHitCount { get { return 0; } }
		public override float Count { get { return 0; } }
		public override float HitInterval { get { return 0; } }
		public override float PushSpeed { get { return 0; } }
		/// <summary>
		/// Both read directly from the skill record, so editing its Radius or AliveTurn changes the
		/// tooltip without touching the buff.
		/// </summary>
		public override float Radius { get { return _staticInfo.Radius; } }
		public override float AliveTurn { get { return _staticInfo.AliveTurn; } }
		public override float ShieldAliveTurn { get { return 0; } }
		public override float DampingSpeed { get { return 0; } }
		/// <summary>
		/// Returns null rather than an empty list, so callers must check for null before iterating.
		/// </summary>
		public override List<int> ApplyMonsterIds { get { return null; } }
	}

	/// <summary>
	/// Tooltip for a buff-driven skill that, unlike AlchemistSkill, reports Radius as 0 and takes
	/// AliveTurn from the buff rather than from the skill record.
	/// </summary>
	public class Betray : ISkillTooltip
	{
		Common.StaticData.Skill.Betray _staticInfo;
		BuffInfo _buffInfo;
		public Betray(Common.StaticData.Skill.Betray info, int level, bool isMono)
		{
			dt = info;
			_staticInfo = info;
			_level = level;
			_isMono = isMono;
			_buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
		}

		/// <summary>
		/// These getters pair each property with the same StatusType as AlchemistSkill and
		/// ChangeSize do, so all three show identical damage figures for the same BuffId.
		/// </summary>
		public override float NormalAttackDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate);
			}
		}
		public override float AdditionalNormalAttackDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner);
			}
		}
		public override float AdditionalNormalAttackDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster);
			}
		}
		public override float SlingActionDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate);
			}
		}
		public override float AdditionalSlingActionDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner);
			}
		}
		public override float AdditionalSlingActionDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster);
			}
		}
		public override float ComboActionDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate);
			}
		}
		public override float AdditionalComboActionDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner);
			}
		}
		public override float AdditionalComboActionDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster);
			}
		}
		public override float DamageReduceRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate);
			}
		}
		public override float MaxHitCount { get { return 0; } }
		public override float Count { get { return 0; } }
		public override float HitInterval { get { return 0; } }
		public override float PushSpeed { get { return 0; } }
		public override float Radius { get { return 0; } }
		/// <summary>
		/// The only getter in this file that reads _buffInfo; a null lookup result shows 0 instead
		/// of throwing. With a buff whose AliveTurn is 3, the tooltip shows 3.
		/// </summary>
		public override float AliveTurn { get { return _buffInfo == null ? 0 : _buffInfo.AliveTurn; } }
		public override float ShieldAliveTurn { get { return 0; } }
		public override float DampingSpeed { get { return 0; } }
		public override List<int> ApplyMonsterIds { get { return null; } }
	}

	/// <summary>
	/// Tooltip for a buff-driven skill that matches AlchemistSkill except that Radius is 0;
	/// AliveTurn still comes from the skill record.
	/// </summary>
	public class ChangeSize : ISkillTooltip
	{
		Common.StaticData.Skill.ChangeSize _staticInfo;
		BuffInfo _buffInfo;
		public ChangeSize(Common.StaticData.Skill.ChangeSize info, int level, bool isMono)
		{
			dt = info;
			_staticInfo = info;
			_level = level;
			_isMono = isMono;
			_buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
		}

		public override float NormalAttackDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate);
			}
		}
		public override float AdditionalNormalAttackDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner);
			}
		}
		public override float AdditionalNormalAttackDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster);
			}
		}
		public override float SlingActionDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate);
			}
		}
		public override float AdditionalSlingActionDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner);
			}
		}
		public override float AdditionalSlingActionDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster);
			}
		}
		public override float ComboActionDamageRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate);
			}
		}
		public override float AdditionalComboActionDamageToSummoner
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner);
			}
		}
		public override float AdditionalComboActionDamageToMonster
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster);
			}
		}
		public override float DamageReduceRate
		{
			get
			{
				return GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate);
			}
		}
		public override float MaxHitCount { get { return 0; } }
		public override float Count { get { return 0; } }
		public override float HitInterval { get { return 0; } }
		public override float PushSpeed { get { return 0; } }
		public override float Radius { get { return 0; } }
		/// <summary>
		/// Read from the skill record, not from _buffInfo as Betray does.
		/// </summary>
		public override float AliveTurn { get { return _staticInfo.AliveTurn; } }
		public override float ShieldAliveTurn { get { return 0; } }
		public override float DampingSpeed { get { return 0; } }
		public override List<int> ApplyMonsterIds { get { return null; } }
	}

	/// <summary>
	/// Tooltip for a skill with no buff: all damage and additional-damage figures are 0, and hit
	/// count, hit interval and radius come from the skill record.
	/// </summary>
	public class ChainLightning : ISkillTooltip
	{
		Common.StaticData.Skill.ChainLightning _staticInfo;
		public ChainLightning(Common.StaticData.Skill.ChainLightning info, int level, bool isMono)
		{
			dt = info;
			_staticInfo = info;
			_level = level;
			_isMono = isMono;
		}

		public override float NormalAttackDamageRate { get { return 0; } }
		public override float SlingActionDamageRate { get { return 0; } }
		public override float ComboActionDamageRate { get { return 0; } }
		public override float DamageReduceRate { get { return 0; } }
		public override float MaxHitCount { get { return _staticInfo.MaxHitCount; } }
		/// <summary>
		/// Fixed at 1, whatever the record holds.
		/// </summary>
		public override float Count { get { return 1; } }
		public override float HitInterval { get { return _staticInfo.HitInterval; } }
		public override float PushSpeed { get { return 0; } }
		public override float Radius { get { return _staticInfo.Radius; } }
		public override float AliveTurn { get { return 0; } }
		public override float ShieldAliveTurn { get { return 0; } }
		public override float DampingSpeed { get { return 0; } }
		public override List<int> ApplyMonsterIds { get { return null; } }

		/// <summary>
		/// Like the damage rates above, the six additional-damage values are fixed at 0.
		/// </summary>
		public override float AdditionalNormalAttackDamageToSummoner { get { return 0; } }
		public override float AdditionalNormalAttackDamageToMonster { get { return 0; } }
		public override float AdditionalSlingActionDamageToSummoner { get { return 0; } }
		public override float AdditionalSlingActionDamageToMonster { get { return 0; } }
		public override float AdditionalComboActionDamageToSummoner { get { return 0; } }
		public override float AdditionalComboActionDamageToMonster { get { return 0; } }
	}

	/// <summary>
	/// Tooltip for a skill with no buff whose only data-driven value is Count; the other figures
	/// are constants.
	/// </summary>
	public class ChainFireBall : ISkillTooltip
	{
		Common.StaticData.Skill.ChainFireBall _staticInfo;
		public ChainFireBall(Common.StaticData.Skill.ChainFireBall info, int level, bool isMono)
		{
			dt = info;
			_staticInfo = info;
			_level = level;
			_isMono = isMono;
		}

		public override float NormalAttackDamageRate { get { return 0; } }
		public override float SlingActionDamageRate { get { return 0; } }
		public override float ComboActionDamageRate { get { return 0; } }
		public override float DamageReduceRate { get { return 0; } }
		/// <summary>
		/// Fixed at 1, regardless of how many objects Count reports.
		/// </summary>
		public override float MaxHitCount { get { return 1; } }
		/// <summary>
		/// Number of entries in ActiveMoveObject; for example, a record listing three moving
		/// objects shows 3. ActiveMoveObject must be non-null, or this getter throws.
		/// </summary>
		public override float Count { get { return _staticInfo.ActiveMoveObject.Count; } }
		public override float HitInterval { get { return 0; } }
		public override float PushSpeed { get { return 0; } }
		public override float Radius { get { return 0; } }
		public override float AliveTurn { get { return 0; } }
		public override float ShieldAliveTurn { get { return 0; } }
		public override float DampingSpeed { get { return 0; } }
		public override List<int> ApplyMonsterIds { get { return null; } }

		public override float AdditionalNormalAttackDamageToSummoner { get { return 0; } }
		public override float AdditionalNormalAttackDamageToMonster { get { return 0; } }
		public override float AdditionalSlingActionDamageToSummoner { get { return 0; } }
		public override float AdditionalSlingActionDamageToMonster { get { return 0; } }
		public override float AdditionalComboActionDamageToSummoner { get { return 0; } }
		public override float AdditionalComboActionDamageToMonster { get { return 0; } }
	}

	/// <summary>
	/// Tooltip for a skill with no buff that reports a single hit and a single count, with push
	/// speed and radius taken from the skill record.
	/// </summary>
	public class BoomShot : ISkillTooltip
	{
		Common.StaticData.Skill.BoomShot _staticInfo;
		public BoomShot(Common.StaticData.Skill.BoomShot info, int level, bool isMono)
		{
			dt = info;
			_staticInfo = info;
			_level = level;
			_isMono = isMono;
		}

		public override float NormalAttackDamageRate { get { return 0; } }
		public override float SlingActionDamageRate { get { return 0; } }
		public override float ComboActionDamageRate { get { return 0; } }
		public override float DamageReduceRate { get { return 0; } }
		public override float MaxHitCount { get { return 1; } }
		public override float Count { get { return 1; } }
		public override float HitInterval { get { return 0; } }
		/// <summary>
		/// Reads through PushInfo, so the record's PushInfo must be set, or this getter throws a
		/// NullReferenceException.
		/// </summary>
		public override float PushSpeed { get { return _staticInfo.PushInfo.Speed; } }
		public override float Radius { get { return _staticInfo.Radius; } }
		public override float AliveTurn { get { return 0; } }
		public override float ShieldAliveTurn { get { return 0; } }
		public override float DampingSpeed { get { return 0; } }
		public override List<int> ApplyMonsterIds { get { return null; } }

		public override float AdditionalNormalAttackDamageToSummoner { get { return 0; } }
		public override float AdditionalNormalAttackDamageToMonster { get { return 0; } }
		public override float AdditionalSlingActionDamageToSummoner { get { return 0; } }
		public override float AdditionalSlingActionDamageToMonster { get { return 0; } }
		public override float AdditionalComboActionDamageToSummoner { get { return 0; } }
		public override float AdditionalComboActionDamageToMonster { get { return 0; } }
	}
}

/*
 * Static data for actors. ActorInfo is an integer-keyed record that groups presentation settings
 * (effects, model paths, shake ids and freeze info) with combat values and with ids that point at
 * action, move and skill records. EffectInfo, SoundInfo, ModelInfo and PusingInfo are its nested
 * parts. Effect and Sound are created with the record, while PusingInfo, Model and the two freeze
 * infos stay null unless assigned.
 */
using System;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.Actor
{
	/// <summary>
	/// 액터 정보
	/// </summary>
	public class ActorInfo : IntegerKeyData
	{
        public ActorType Type;
        public Common.Locale.LocaleType CharacterName;
		/// <summary>
		/// Created inline, so code that reads Effect or Sound needs no null check on a freshly
		/// built record.
		/// </summary>
		public EffectInfo Effect = new EffectInfo();
		public SoundInfo Sound = new SoundInfo();
		/// <summary>
		/// Move info is referenced by a string id, unlike the Int32 ids of the action records
		/// below.
		/// </summary>
		public String MoveInfoId;
		public Int32 ComboActionInfoId;
		public Int32 SlingActionInfoId;
		public Int32 SummonerActionInfoId;
		public float BackAttackDamageRate;
		public bool IsBackAttackAllowable;
		/// <summary>
		/// 액터의 방어반경. 액터가 따로 가진 방어반경이 있다면 사용함
		/// </summary>
		public float DefenseSize;
		public float ComboSize;
		/// <summary>
		/// Has no initializer, so it is null until assigned and readers must check it before use;
		/// the same holds for Model and both freeze infos.
		/// </summary>
		public PusingInfo PusingInfo;
		public bool HasBarrier;
		public float BarrierRadius;
		public Int32 AliveGainMp;

		public MonsterGrade MonsterGrade;
		public Int32 MinimumArena;
		public string RaceName;
		public ModelInfo Model;
		public String HitShakeId;
		public String HitCameraShakeId;
		public String StrongHitCameraShakeId;
		public String HitArriveCameraShakeId;
		public String NoHitArriveCameraShakeId;
		public String DeadCameraShakeId;
		public String BackAttackCameraShakeId;
		public Single RotateMinValue;
		public Single RotateMaxValue;
		public Boolean IsHide;
		public HitFreezeInfo FreezeInfo;
		public HitFreezeInfo StrongFreezeInfo;
		public Int32 ReviveTurn;
		public Int32 PickShotTurn;
		public String ComboActionExplanationVideoPath;
		public String SlingActionExplanationVideoPath;
		/// <summary>
		/// 부활 캡슐 모델 경로
		/// </summary>
		public String ReviveCapsule_ModelPath;
		/// <summary>
		/// 소환사 스킬 ID
		/// </summary>
		public Int32 SummonerSkillId;

		/// <summary>
		/// 몬스터 그림자 사이즈
		/// </summary>
		public float ShadowSize;
	}

	/// <summary>
	/// 이펙트 정보
	/// </summary>
	[Serializable]
	public class EffectInfo
	{
		public VAHeader AppearEffectPath;
		public VAHeader ShotEffectPath;
		public VAHeader ShotReadyEffectPath;
		public VAHeader ShotTrailEffectPath;
		public VAHeader ShotEndEffectPath;
		public VAHeader HitEffectPath;
		public VAHeader BackHitEffectPath;
		public VAHeader DeadEffectPath;
		public VAHeader ChangeAttackModeEffectPath;
		public VAHeader ChangeDefenseModeEffectPath;
		public VAHeader ActiveTurnIdleEffectPath;
		public VAHeader PressActiveMonsterEffectPath;
		public VAHeader BarrierEffectPath;
	}

	/// <summary>
	/// 사운드 정보
	/// </summary>
	[Serializable]
	public class SoundInfo
	{
	}

	/// <summary>
	/// 모델 정보
	/// </summary>
	[Serializable]
	public class ModelInfo
	{
		public String AttackModelPath;
		public String DefenceModelPath;
		public String ActiveTurnModelPath;
		public String CapsuleModelPath;
		public Common.Logic.Vector3 Offset;
		/// <summary>
		/// 머리에 연출되는 이펙트 위치
		/// </summary>
		public Common.Logic.Vector3 HeaderOffset;
	}

	/// <summary>
	/// 밀림 정보.
	/// </summary>
	[Serializable]
	public class PusingInfo
	{
		/// <summary>
		/// The actor's own size class; the three rates that follow are kept separately, one per
		/// target size.
		/// </summary>
		public SizeType SizeType;
		public Single PushingRateToLarge;
		public Single PushingRateToMedium;
		public Single PushingRateToSmall;
		public Single PushingDamageRate;
	}
}

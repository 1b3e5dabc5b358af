/*
 * Plain data classes that serializers fill with game tuning values and table rows. XML, JSON and
 * MessagePack attributes control each field's layout. Row classes expose a Key through IStaticData
 * or ITableData so lookup tables can index them by a string, an int, an enum or a composite tuple.
 * The composite-key base classes build their tuple key lazily from public fields, so those fields
 * must be filled before Key is first read. A few classes add small helpers on top of the loaded
 * values: grade-based level lookup, audio lookup by id, cached trigonometry and cloning.
 */
namespace Common.StaticData
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Common.StaticInfo;
    using Common.Types;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Common.Locale;
    using Locale;
    using Locale.Objects;
    using System.Dynamic;
    using Newtonsoft.Json.Serialization;
    using Common.Logic;
    using MessagePack;

    /// <summary>
    /// Deriving from Tuple gives value equality and hashing over both components, so two separately
    /// built keys with the same id and level, such as (5, 2) and (5, 2), match as the same
    /// dictionary key.
    /// </summary>
    public class IntegerKeyType : Tuple<int, int>
    {
        public IntegerKeyType(int id, int level) : base(id, level) { }
    }

    /// <summary>
    /// Composite key of id, level and skill parameter type; rows differing only in SkillParamType,
    /// such as (10, 1, A) and (10, 1, B), get distinct keys.
    /// </summary>
    public class SkillKeyType : Tuple<int, int, SkillParamType>
    {
        public SkillKeyType(int id, int level, SkillParamType skillParamType)
            : base(id, level, skillParamType) { }
    }

    public class BuffKeyType : Tuple<string, int, StatusType>
    {
        public BuffKeyType(string id, int level, StatusType statusType)
            : base(id, level, statusType) { }
    }

    public class ActionKeyType : Tuple<int, int, ActionTableType>
    {
        public ActionKeyType(int id, int level, ActionTableType actionTableType)
            : base(id, level, actionTableType) { }
    }

    /// <summary>
    /// Base for rows keyed by id and level; deriving types add their own columns while the key
    /// comes from Id and Level.
    /// </summary>
    public abstract class IntegerKeyTable : ITableData<IntegerKeyType>
    {
        public int Id;
        public int Level;

        private IntegerKeyType _key;
        /// <summary>
        /// Builds the key on first read and caches it; changing Id or Level afterwards does not
        /// change the returned key, so assign them before the row is indexed.
        /// </summary>
        public IntegerKeyType Key
        {
            get
            {
                if (_key == null)
                {
                    _key = new IntegerKeyType(Id, Level);
                }
                return _key;
            }
        }
    }

    /// <summary>
    /// Same lazy key pattern as IntegerKeyTable, but with a string id and the status type as a
    /// third component.
    /// </summary>
    public abstract class BuffKeyTable : ITableData<BuffKeyType>
    {
        public string Id;
        public int Level;
        public StatusType Type;

        private BuffKeyType _key;
        public BuffKeyType Key
        {
            get
            {
                if (_key == null)
                {
                    _key = new BuffKeyType(Id, Level, Type);
                }
                return _key;
            }
        }
    }

    /// <summary>
    /// Lazy composite key over Id, Level and Type, cached after the first read like the other key
    /// tables.
    /// </summary>
    public abstract class SkillParamKeyTable : ITableData<SkillKeyType>
    {
        public int Id;
        public int Level;
        public SkillParamType Type;

        private SkillKeyType _key;
        public SkillKeyType Key
        {
            get
            {
                if (_key == null)
                {
                    _key = new SkillKeyType(Id, Level, Type);
                }
                return _key;
            }
        }
    }

    /// <summary>
    /// Lazy composite key over Id, Level and ActionTableType, cached after the first read like the
    /// other key tables.
    /// </summary>
    public abstract class ComboActionParamKeyTable : ITableData<ActionKeyType>
    {
        public int Id;
        public int Level;
        public ActionTableType Type;

        private ActionKeyType _key;
        public ActionKeyType Key
        {
            get
            {
                if (_key == null)
                {
                    _key = new ActionKeyType(Id, Level, Type);
                }
                return _key;
            }
        }
    }
    
    /// <summary>
    /// Row keyed by the integer Id inherited from IntegerKeyData; the gold and elixir rewards are
    /// stored as min/max pairs.
    /// </summary>
    [Serializable]
    public class AdsRewardInfo : IntegerKeyData
    {
        public int MinGold;
        public int MaxGold;
        public int MinElixir;
        public int MaxElixir;
        public int Jewel;
        public int RefillInterval;
    }

    [Serializable]
    public class FixedCubeInfo
    {
    }

    /// <summary>
    /// Groups resource caps, exchange rates and the account level/exp table into one block of
    /// nested sections.
    /// </summary>
    [Serializable]
    public class GameLogicInfo
    {
        public LimitsInfo Limits;
        public NumericsInfo Numerics;
        public List<AccountLevelTableInfo> AccountLevelTable;

        [Serializable]
        public class LimitsInfo
        {
            public int MaxGold;
            public int MaxElixir;
            public int MaxJewel;
        }

        [Serializable]
        public class NumericsInfo
        {
            public float GoldJewelExchange;
            public float ElixirJewelExchange;
            public int BatteryChargeIntervalSecond;
            public int BatteryJewelCostUnitSecond;
            public int BatteryJewelCostForUnit;
            public int EmptyCubeJewelCost;
        }

        [Serializable]
        public class AccountLevelTableInfo
        {
            public int Level;
            public int Exp;
        }
    }

    /// <summary>
    /// Slingshot aiming and shot parameters; the nested classes hold the guide line, correction,
    /// lock and unlock sub-settings.
    /// </summary>
    [Serializable]
    public class ArrowInfo
    {
        public int MaxShotRateLevel;
        /// <summary>
        /// XmlElement makes each list item a repeated ShotRateColor element directly under the
        /// parent, with no wrapping list element; ShotRates below works the same way.
        /// </summary>
        [XmlElement("ShotRateColor")]
        public List<string> ShotRateColors = new List<string>();

        [XmlElement("ShotRate")]
        public List<float> ShotRates = new List<float>();

        public string PullingShakeId;
        public float PullingShakeThreshold;
        public float PullingShakeScaleIncrement;
        public float MinDragDistance;
        public float MaxDragDistance;
        public bool ForceMaxShotRate;
        public float DragCancelAreaMaxSizeRate;
        public float DragCancelArenaGrowingDistance;
        public float SyncIntervalTime;

        /// <summary>
        /// Default used when the source data leaves this value out.
        /// </summary>
        public float ArrowSensitivity = 0.1f;

        public GuideLineInfo GuideLine;
                
        public CorrectionInfo Correction;
        
        public LockInfo Lock;

        public UnlockInfo Unlock;

        [Serializable]
        public class GuideLineInfo
        {
            public int SmallMonsterBoundCount;
            public int LargeMonsterBoundCount;
            public int WallBoundCount;
            public int MaxBoundCount;
            public int MoveWidth;
            public int MovedCount;
            public float MoveDelayTime;
            public float WaitDisableTime;
            public float CompleteTime;
        }

        [Serializable]
        public class CorrectionInfo
        {            
            public float VerifyTime;
            public float AllowableAngle;
        }

        [Serializable]
        public class LockInfo
        {
            public float VerifyTime;
            public float MaxDiffAngle;
        }

        [Serializable]
        public class UnlockInfo
        {
            public float InvalidLockElapsedTime;
            public float MinDiffAngle;
        }
    }

    /// <summary>
    /// String-keyed buff row; TypeList holds the status types the buff carries.
    /// </summary>
    [Serializable]
    public class BuffInfo : StringKeyData
    {
        public bool IsEndToDie;
        public int FixedLevel;

        public int AliveTurn;
        public VAHeader EffectPath;
        /// <summary>
        /// Each StatusType element in the XML becomes one list entry, with no wrapper element
        /// around them.
        /// </summary>
        [XmlElement("StatusType")]
        public List<StatusType> TypeList;
    }

    [Serializable]
    public class ColorInfo
    {
        public string MyTeamShotAbleColor;
        public string EnemyTeamShotAbleColor;
        public float ShotAbleOutlineWidth;
        public string ShotDisableColor;

        public string MyTeamHitColor;
        public string EnemyTeamHitColor;

        public string ComboActivateOutlineColor;
        public float ComboActivateOutlineWidth;

        public string MyTeamColor;
        public string EnemyTeamColor;
    }

    [Serializable]
    public class ConsumeElixirInfo
    {
        public int Level;
        public ConsumeGrade Grade;
        public double Probability;
        public int Gold;
        public int Elixir;
    }
    
    /// <summary>
    /// Keyed by its ConsumeGrade, so a table holds at most one UI entry per grade.
    /// </summary>
    [Serializable]
    public class CubeUIInfo : IStaticData<ConsumeGrade>
    {
        public ConsumeGrade ConsumeGrade;        

        public ConsumeGrade Key { get { return ConsumeGrade; } }
    }

    /// <summary>
    /// Keyed by ArenaMatchType, giving one cost and reward scale per match type.
    /// </summary>
    [Serializable]
    public class ElixirMatchInfo : IStaticData<ArenaMatchType>
    {
        public ArenaMatchType MatchType;
        public int ElixirCost;
        public float WininnerRewardScale;

        public ArenaMatchType Key { get { return MatchType; } }
    }

    [Serializable]
    public class IntroInfo
    {
        /// <summary>
        /// Talk elements repeat directly under the intro element; the list starts empty, so an
        /// intro with no Talk elements still yields a usable list.
        /// </summary>
        [XmlElement("Talk")]
        public List<Talk> Talk = new List<Talk>();
    }

    [Serializable]
	public partial class Talk
	{
		public string Position;
		public string BackgroundSprite;
		public string TalkerSprite;
		/// <summary>
		/// Creates Speech as an empty list so lines can be appended without a null check when a
		/// Talk is built or deserialized.
		/// </summary>
		public Talk()
		{
			Speech = new List<LocaleType>();
		}
	}

    [Serializable]
    public class MakeCubeInfo
    {
        public List<ConsumeElixirInfo> ConsumeElixirInfos;
    }

    [Serializable]
    public class DamageInfo
    {
        /// <summary>
        /// Defaults to 1 when the data omits the value.
        /// </summary>
        public int AdditionalNormalHitDamageApplyCount = 1;
        /// <summary>
        /// Each TeamDamageReduceRateByTurn element adds one float to the list.
        /// </summary>
        [XmlElement("TeamDamageReduceRateByTurn")]
        public List<float> TeamDamageReduceRatesByTurn;
        public DeadMonsterInfo AdditionalEffectWhenDead;
        public TurnInfo TurnDamageInfo;

        public class DeadMonsterInfo
        {
            public float DamageRate;
        }

        public class TurnInfo
        {
            public int TotalTurnSeconds;
            public int PenaltyIntervalSeconds;
        }

        [Serializable]        
        public class HitCountDamageRate
        {
            public int Min;
            public int Max;
            public float Rate;
        }
    }

    [Serializable]
    public class DropElixirRateInfo
    {
        public int RemainHpPercent;        
    }

    [Serializable]
    public class MatchRewardFixedInfo
    {
        public List<DropElixirRateInfo> DropElixirRate;        
    }


    [Serializable]
    public class MinionInfo : IntegerKeyData
    {
        public string ModelPrefabPath;
        public MinionEffectInfo Effect;

        public float Size;
        public float RotateMinValue;
        public float RotateMaxValue;
    }

    [Serializable]
    public class MinionEffectInfo
    {
        public VAHeader DeadEffectPath;
    }

    [Serializable]
    public class ShakeInfo : StringKeyData, ICloneable
    {
        public float Duration;
        public float FadeInTime;
        public float FadeOutTime;
        public float Scale;
        public float Delay;
        public float Speed;
        public Vector3 PositionInfluence;
        public Vector3 RotationInfluence;

        /// <summary>
        /// Builds a new ShakeInfo that copies Id and each field this class declares, so a caller
        /// can change the copy's values without touching the stored preset.
        /// </summary>
        public object Clone()
        {
            return new ShakeInfo()
            {
                Id = Id
                , Duration = Duration
                , FadeInTime = FadeInTime
                , FadeOutTime = FadeOutTime
                , Scale = Scale
                , Delay = Delay
                , Speed = Speed
                , PositionInfluence = PositionInfluence
                , RotationInfluence = RotationInfluence
            };
        }
    }

    [Serializable]
    public class DirectingInfo
    {
        [Serializable]
        public class CameraShakePresets
        {
            public string HitWallId;
            public string TurnEndWarningId;
            public string FirstSkillMarkingId;            
        }

        [Serializable]
        public class SkillInfo
        {
            public float SpeechBubbleDelay;

            public string PickSkillMaskPath;
        }

        [Serializable]
        public class CameraMoveInfo
        {
            public Vector3 StartPosition;
            public Vector3 EndPosition;
            public float StartTime;
            public float Time;
        }

        [Serializable]
        public class CameraInfo
        {
            public CameraMoveInfo ZoomIn;
            public CameraMoveInfo ZoomOut;
        }

        [Serializable]
        public class UIInfo
        {
            public float ArenaResultDelayTime;
        }

        [Serializable]
        public class ReviveInfo
        {
            public float MonsterReviveInterval;
            public float CapsuleAnimationTime;
        }

        [Serializable]
        public class PhaseTimeInfo
        {
            public float SummonerFaintDelayTime;
            public float SummonerFaintProcessTime;
        }
        
        [Serializable]
        public class MotionAnimationInfo
        {
            public string SummonerDead;
        }

        [Serializable]
        public class CameraZoomInfo
        {
            public string SummonerFaint;
            public string SummonerProtection;
            public string SummonerLose;
            public string SummonerRevive;

            public string FirstComboActionActivate;
        }


        [Serializable]
        public class SummonerAttackWhenMonsterDeadInfo
        {
            public Common.StaticData.Action.CurvedMissileInfo Projectile;
            public string CameraShakeId;
            public HitFreezeInfo Freeze;
            public VAHeader HitEffectPath;

            public VAHeader OverrideMyTeamProjectileEffect;
            public VAHeader OverrideEnemyTeamProjectileEffect;
        }

        [Serializable]
        public class MonsterAliveGainMpInfo
        {
            public Common.StaticData.Action.CurvedMissileInfo Projectile;
            public VAHeader MyTeamEffect;
            public VAHeader EnemyTeamEffect;
            public VAHeader HitEffect;
        }

        /// <summary>
        /// Starts empty so a missing entry in the data still leaves a list rather than null.
        /// </summary>
        public List<float> MonsterDeadIntervalTimes = new List<float>();

        public float HittedSummonerScale;
        public float HittedSummonerAnimationTime;

        public float HittedMonsterScale;
        public float HittedMonsterAnimationTime;
        public float IgnoreHitShakeSpeed;

        /// <summary>
        /// Default applied when the data has no value for it.
        /// </summary>
        public float SanpingMoveSpeed = 0.2f;

        public int TurnEndWarningCameraShakeTime;
        public float GuideLineReflectLength;

        public float SmallSizePressBoundMultiflier;
        public float MediumSizePressBoundMultiflier;
        public float LargeSizePressBoundMultiflier;
        
        public float HitColorChangeTime;
        public float HitColorTime;
        public float HitColorReturnTime;

        public CameraShakePresets CameraShakePreset;

        public SkillInfo Skill;

        public CameraInfo Camera;

        public UIInfo UI;

        public ReviveInfo Revive;

        public PhaseTimeInfo PhaseTime;

        public MotionAnimationInfo MotionAnimation;

        public CameraZoomInfo CameraZoom;

        public SummonerAttackWhenMonsterDeadInfo SummonerAttackWhenMonsterDead;
        public MonsterAliveGainMpInfo MonsterAliveGainMp;
        public float ActorToolTipPressTime;
        public float SkipTurnTime;
        public float SecondTurnTeamAppearDelayTime;
        public float WinDirectingDelayTime;
        public float FightUIDelayTime;
        public float GameStartDelayTime;

        public int DontPressMonsterAlarmTurn;
    }

    [Serializable]
	public class EffectInfo
	{
		public VAHeader SlingShotCancelEffectPath;

		public VAHeader EnemyCollideRangeEffectPath;
		public VAHeader OurTeamCollideRangeEffectPath;

		public VAHeader HitWallEffectPath;
		public VAHeader OurMonsterHitEffectPath;
		public VAHeader OurSummonerHitEffectPath;
		public VAHeader ActiveTurnEffectPath;
		public VAHeader EnemyNextTurnEffectPath;

		public VAHeader PushedTrailEffectPath;
		public VAHeader CurvedArrowTargetEffectPath;

		public VAHeader ShieldEffectPath;
		public VAHeader SummonerProtectionEffectPath;
		public VAHeader SummonerProtectionHitEffectPath;
		public VAHeader SummonerPreotectionEmergeEffectPath;
		public VAHeader SummonerFaintEffectPath;
		public VAHeader SummonerFaintHitEffectPath;
		public VAHeader ProtectionDestroyEffectPath;

		public VAHeader OurTeamShotableMonsterEffectPath;
		public VAHeader OurTeamNotShotableMonsterEffectPath;

		public VAHeader InstantSkillPickableMonsterEffectPath;

		public VAHeader SealComboActionEffectPath;

		public VAHeader ArrowSpinEffectPath;

		public VAHeader TutorialEnemyMarkPath;
		public VAHeader TutorialOurTeamMarkPath;
		public VAHeader SummonerDeadEffectPath;
		public VAHeader ShotReleaseEffectPath;
		public VAHeader SlingShotGuideLineHeaderEffectPath;
	}

    [Serializable]
    public class VAPathInfo
    {
        public string Visual;
        public string Audio;

        /// <summary>
        /// True only when both Visual and Audio are null or empty; either one being set makes the
        /// entry non-empty.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(Visual) && string.IsNullOrEmpty(Audio);
        }
    }

    [Serializable]
    public class IdAudioPair<T>
    {
        public T Id;
        public string Audio;
    }

    [Serializable]
    public class IdAudioCollection<T>
    {
        [XmlElement("Pair")]
        public List<IdAudioPair<T>> Pairs = new List<IdAudioPair<T>>();
        
        /// <summary>
        /// Returns the Audio of the first pair whose Id equals the argument; when no pair matches,
        /// or the matching pair's Audio is null, returns an empty string instead of null.
        /// </summary>
        public string Get(T id)
        {
            return Pairs
                .Find(p => p.Id.Equals(id))
                ?.Audio ?? string.Empty;
        }
    }



    [Serializable]
    public class EmotionStateInfo : StringKeyData
    {
        public string SpeechSoundPath;
        public string SpriteName;
        public string AnimationPath;
    }

    [Serializable]
    public class HitFreezeInfo
    {
        public enum FreezeType
        {
            BOTH,
            ATTACKER,
            DEFENDER
        }
        public float Duration;
        public float FreezeSpeed;
        public bool IsEffectFreeze;
        public bool ApplyVelocity;
        public FreezeType FreezingType;
        /// <summary>
        /// Defaults to true when the data does not set it.
        /// </summary>
        public bool IsScaleFreeze = true;
    }

    /// <summary>
    /// Base for string-keyed rows: Id is read from an XML attribute and returned as Key.
    /// </summary>
    [Serializable]
    public class StringKeyData : IStaticData<string>
    {
        [XmlAttribute("Id")]
        public string Id;
        public string Key { get { return Id; } }
    }

    /// <summary>
    /// Like StringKeyData, with an extra InfoType element; VAStaticInfoList collects the non-empty
    /// InfoType values of the rows it loads.
    /// </summary>
    [Serializable]
    public class StringKeyWithInfoTypeData : IStaticData<string>
    {
        [XmlAttribute("Id")]
        public string Id;
        public string InfoType;
        public string Key { get { return Id; } }
    }

    /// <summary>
    /// Base for int-keyed rows, with Id read from an XML attribute.
    /// </summary>
    [Serializable]
    public class IntegerKeyData : IStaticData<int>
    {
        [XmlAttribute("Id")]
        public int Id;
        public int Key { get { return Id; } }
    }

    /// <summary>
    /// Rows keyed by a SizeType value taken from the Id attribute.
    /// </summary>
    [Serializable]
    public class SizeTypeKeyData : IStaticData<SizeType>
    {
        [XmlAttribute("Id")]
        public SizeType Id;
        public SizeType Key { get { return Id; } }
    }

    
    [Serializable]
    public class LevelUpInfo
    {
        public int Level;
        public int Gold;
        public int MonsterCount;
        public int Exp;
    }

    [Serializable]
    public class LevelUpInfoList
    {
        public List<LevelUpInfo> Common;
        public List<LevelUpInfo> Rare;
        public List<LevelUpInfo> Epic;
        public List<LevelUpInfo> Legendary;

        /// <summary>
        /// Picks the level table that belongs to the grade, then returns the entry whose Level
        /// equals the requested level.
        /// </summary>
        public LevelUpInfo Retrieve(MonsterGrade type, int level)
        {
            List<LevelUpInfo> ret = null;
            switch (type)
            {
                case MonsterGrade.Common:
                    ret = Common;
                    break;
                case MonsterGrade.Rare:
                    ret = Rare;
                    break;
                case MonsterGrade.Epic:
                    ret = Epic;
                    break;
                case MonsterGrade.Legendary:
                    ret = Legendary;
                    break;
                default:
                    ret = null;
                    break;
            }

            // Find returns the first entry with that Level, or null when none has it. Null is
            // turned into StaticInfoNotFoundException, whose message names the grade and level,
            // for example "MonsterGrade : Rare, Level : 7".
            var levelUpInfo = ret.Find(item => item.Level == level);
            if (levelUpInfo == null)
            {
                throw new StaticInfoNotFoundException<LevelUpInfo>(
                    string.Format("MonsterGrade : {0}, Level : {1}", type.ToString(), level));
            }

            return levelUpInfo;
        }

        /// <summary>
        /// Chooses the grade's list the same way as Retrieve and derives the maximum level from how
        /// many entries the list holds.
        /// </summary>
        public int GetMaxLevel(MonsterGrade type)
        {
            List<LevelUpInfo> ret = null;
            switch (type)
            {
                case MonsterGrade.Common:
                    ret = Common;
                    break;
                case MonsterGrade.Rare:
                    ret = Rare;
                    break;
                case MonsterGrade.Epic:
                    ret = Epic;
                    break;
                case MonsterGrade.Legendary:
                    ret = Legendary;
                    break;
                default:
                    ret = null;
                    break;
            }
            
            // The result is the entry count plus one; for example, a grade list with 9 entries
            // gives a maximum level of 10.
            return ret.Count + 1;
        }
    }

    public class ListWrapper<T>
    {
        /// <summary>
        /// Generic holder exposing a single items list.
        /// </summary>
        public List<T> items = new List<T>();        
    }

    [Serializable]
    [XmlType("SlingInfo")]
    public class SlingInfo : MoveInfo
    {
        public bool IsPenetrateEnemy;
    }

    [Serializable]
    [XmlType("ParabolicInfo")]
    public class ParabolicInfo : MoveInfo
    {        
        public string HeightGraphPrefabPath;
    }

    /// <summary>
    /// Union tags 0 and 1 tell MessagePack which concrete subclass to create for a serialized
    /// MoveInfo. XmlInclude lets XmlSerializer write and read SlingInfo and ParabolicInfo through
    /// the abstract base type.
    /// </summary>
    [Serializable]
    [Union(0, typeof(SlingInfo))]
    [Union(1, typeof(ParabolicInfo))]
    [XmlType("MoveInfo")]
    [XmlInclude(typeof(SlingInfo))]
    [XmlInclude(typeof(ParabolicInfo))]
    public abstract class MoveInfo : IntegerKeyData
    {
        public float AttackSize;
        public bool StopWhenHit;
        public float MaxMovingSpeed;
        public float MaxDampingSpeed;
        public float MinDampingSpeed;
        public float HitDampingSpeed;
    }

    [Serializable]
    public class NormalHitInfo
    {
        /// <summary>
        /// float.MaxValue marks "not yet computed"; a cosine always lies in [-1, 1], so a computed
        /// value never equals it.
        /// </summary>
        private float backAttackCos = float.MaxValue;        
        public float BackAttackAngle;

        /// <summary>
        /// Converts BackAttackAngle from degrees to radians and caches its cosine on first read;
        /// for example, 60 degrees gives cos(π/3) = 0.5. Later changes to BackAttackAngle are not
        /// picked up.
        /// </summary>
        public float BackAttackCos { get
            {
                if (backAttackCos == float.MaxValue)
                {
                    backAttackCos = (float)System.Math.Cos(System.Math.PI * BackAttackAngle / 180d);
                }
                return backAttackCos;
            }
        }
    }

    [Serializable]
    public class MpInfo
    {
        public int MaxPoint;
        public int TurnChange;
        public float RageModeHpThreshold;
        public int RageModeAdditionalPoint;
    }

    [Serializable]
    public class OrbInfo : IStaticData<int>
    {
        public int OrbId;
        public int Arena;
        public ConsumeGrade ConsumeGrade;
        public int OpeningTime;

        public int MinGold;
        public int MaxGold;
        public int Gem;

        public int TotalNumCard;
        public int TotalNumKindCard;
        public float SkillCardRate;
        public float MonsterCardRate;
        public float CostumeRate;

        public int CommonCount;
        public int RareCount;        
        public int EpicCount;
        public int LegendaryCount;

        /// <summary>
        /// IgnoreMember excludes these rate fields from MessagePack serialization, so they are not
        /// carried in MessagePack data.
        /// </summary>
        [IgnoreMember]
        public float CommonRate;
        [IgnoreMember]
        public float RareRate;
        [IgnoreMember]
        public float EpicRate;
        [IgnoreMember]
        public float LegenedaryRate;

        /// <summary>
        /// Rows are indexed by OrbId.
        /// </summary>
        public int Key { get { return OrbId; } }        
    }
}

/*
 * Declares the abstract SkillInfo record that the listed skill types derive from, plus the shot,
 * interval, tooltip and value rows it refers to. SkillInfo is registered with XmlSerializer
 * through XmlInclude and with MessagePack through Union, so a field typed as SkillInfo can hold
 * any listed subtype. Each subtype supplies GetTooltipType and may override ProcessTime, which by
 * default is computed from ShotAction timings. The InstantSkillType property folds the
 * InstantSkillType list into one cached value on first read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.Skill
{
    // A new subtype needs both an XmlInclude and a Union key not already taken. Keys are not in
    // declaration order, and reassigning an existing key makes stored binary data decode as a
    // different subtype.
    [XmlInclude(typeof(BoomShot))]
    [XmlInclude(typeof(ChainFireBall))]
    [XmlInclude(typeof(ChangeSize))]
    [XmlInclude(typeof(ChainLightning))]
    [XmlInclude(typeof(NextTurn))]
    [XmlInclude(typeof(StatusDelta))]
    [XmlInclude(typeof(LockOnLaser))]
    [XmlInclude(typeof(Tornado))]
    [XmlInclude(typeof(SealComboAction))]
    [XmlInclude(typeof(CounterAction))]
    [XmlInclude(typeof(PoisonArea))]
    [XmlInclude(typeof(GiveShield))]
    [XmlInclude(typeof(PickShield))]
    [XmlInclude(typeof(GravityArea))]
    [XmlInclude(typeof(LockOnMissile))]
    [XmlInclude(typeof(PickMonsterHeal))]
    [XmlInclude(typeof(MonsterCounterAction))]
    [XmlInclude(typeof(TrollPotion))]
    [XmlInclude(typeof(OgrePotion))]
    [XmlInclude(typeof(ExposeWeakPoint))]
    [XmlInclude(typeof(SummonerCounterTrap))]
    [XmlInclude(typeof(SealComboActionTrap))]
    [XmlInclude(typeof(SealSkillTrap))]
    [XmlInclude(typeof(ClientDummyTrap))]
    [XmlInclude(typeof(DelayedComboAction))]
    [XmlInclude(typeof(HpDrain))]
    [XmlInclude(typeof(LockOnComboAction))]
    [XmlInclude(typeof(KillStack))]
    [XmlInclude(typeof(NeverDieTrap))]
    [XmlInclude(typeof(ElementSkillDamageRate))]
    [XmlInclude(typeof(RestorePosition))]
    [XmlInclude(typeof(CountDownBomb))]
    [XmlInclude(typeof(LockOnMissileWithDamageArea))]
    [XmlInclude(typeof(MiracleVision))]
    [XmlInclude(typeof(Betray))]
    [XmlInclude(typeof(LightningRod))]
    [XmlInclude(typeof(PiratesSkill))]
    [XmlInclude(typeof(AlchemistSkill))]
    [XmlInclude(typeof(LightningManSkill))]
    [XmlInclude(typeof(MultiLockOnLaser))]
    [XmlType("SkillInfo")]
    [Union(0, typeof(BoomShot))]
    [Union(2, typeof(ChainFireBall))]
    [Union(9, typeof(ChangeSize))]
    [Union(6, typeof(ChainLightning))]
    [Union(5, typeof(NextTurn))]
    [Union(3, typeof(StatusDelta))]
    [Union(4, typeof(LockOnLaser))]
    [Union(10, typeof(Tornado))]
    [Union(7, typeof(SealComboAction))]
    [Union(8, typeof(CounterAction))]
    [Union(17, typeof(PoisonArea))]
    [Union(18, typeof(GiveShield))]
    [Union(32, typeof(PickShield))]
    [Union(35, typeof(GravityArea))]
    [Union(33, typeof(LockOnMissile))]
    [Union(34, typeof(PickMonsterHeal))]
    [Union(12, typeof(MonsterCounterAction))]
    [Union(13, typeof(TrollPotion))]
    [Union(14, typeof(OgrePotion))]
    [Union(22, typeof(ExposeWeakPoint))]
    [Union(23, typeof(SummonerCounterTrap))]
    [Union(24, typeof(SealComboActionTrap))]
    [Union(25, typeof(SealSkillTrap))]
    [Union(26, typeof(ClientDummyTrap))]
    [Union(39, typeof(DelayedComboAction))]
    [Union(30, typeof(HpDrain))]
    [Union(29, typeof(LockOnComboAction))]
    [Union(28, typeof(KillStack))]
    [Union(27, typeof(NeverDieTrap))]
    [Union(11, typeof(ElementSkillDamageRate))]
    [Union(21, typeof(RestorePosition))]
    [Union(38, typeof(CountDownBomb))]
    [Union(40, typeof(LockOnMissileWithDamageArea))]
    [Union(36, typeof(MiracleVision))]
    [Union(37, typeof(Betray))]
    [Union(44, typeof(LightningRod))]
    [Union(45, typeof(PiratesSkill))]
    [Union(43, typeof(AlchemistSkill))]
    [Union(41, typeof(LightningManSkill))]
    [Union(42, typeof(MultiLockOnLaser))]
    public abstract class SkillInfo : IntegerKeyData
    {
        // Cache for the InstantSkillType property, where None means not yet computed;
        // XmlSerializer skips private fields, so the cache is rebuilt from the list after loading.
        private InstantSkillType _instantSkillType = InstantSkillType.None;

        public Common.Locale.LocaleType Name;
        public int OwnerActorId;
        public bool IsTrap;

        // Each InstantSkillType element in the XML becomes one list entry, and the property below
        // ORs them together.
        [XmlElement("InstantSkillType")]
        public List<InstantSkillType> InstantSkillTypes;

        public InstantSkillType InstantSkillType
        {
            // Once the cache is not None it is returned as is, so changes to InstantSkillTypes
            // after that first read are not reflected.
            get
            {
                if (_instantSkillType != InstantSkillType.None)
                    return _instantSkillType;

                // The first entry is assigned and the rest are ORed in, so entries A and B give A
                // | B. An empty list leaves the cache at None, so the loop runs again on every
                // read; InstantSkillTypes must not be null here.
                for (int i = 0; i < InstantSkillTypes.Count; i++)
                {
                    if (i == 0)
                        _instantSkillType = InstantSkillTypes[i];
                    else
                        _instantSkillType |= InstantSkillTypes[i];
                }

                return _instantSkillType;
            }
        }

        public DamageType DamageType;
        public SkillElementType Element = SkillElementType.None;


        public int UsingCost;

        public string PrefabPath;
        public string ExplanationVideoPath;


        public int SummonerSkillAttackAnimationIndex;

        public VAHeader HitEffectPath;
        public bool SummonerRotateToTarget;
        public float RotateTime;
        public string HitActorShakeId;
        public string HitCameraShakeId;
        public string NoHitCameraShakeId;
        [XmlElement("DescTextList")]
        public List<string> DescTextList;

        public MonsterGrade SkillGrade;
        public int MinimumArena;
        public bool IsHide;
        public int CoolTimeTurn;
        // NextSkillActiveTime 3.0 and IsHitTheFirstTargetFreeze true are the values used when the
        // XML omits them, because XmlSerializer runs these initializers before reading.
        public float NextSkillActiveTime = 3.0f;

        public HitFreezeInfo FreezeInfo;
        public bool IsHitTheFirstTargetFreeze = true;

        public ShotActionInfo ShotAction;
        public IntervalActionInfo IntervalAction;
        [XmlElement("TableType")]
        public List<SkillParamType> TableTypes;

        public float PostDelay;
        public float AliveTime;
        // Not public, so XmlSerializer neither reads nor writes it; only SkillInfo and its
        // subtypes can set it.
        protected List<string> _buffIds;

        // Every concrete skill must name the type its tooltip uses.
        public abstract Type GetTooltipType();

        public string ActionMessage;

        public virtual float ProcessTime
        {
            // Adds the animation delay to the attack start time, so 0.5 + 0.3 gives 0.8;
            // ShotAction must be present unless a subtype overrides this property.
            get { return ShotAction.SkillAtk_Animation_DelayTime + ShotAction.SkillAtk_StartTime; }
        }
    }

    [Serializable]
    public class ShotActionInfo
    {
        public float Skill_StartTime;
        public float SkillAtk_Animation_DelayTime;
        public VAHeader SkillAtk_Monster_Effect_Path;
        public VAHeader SkillAtk_Summoner_Effect_Path;
        public float SkillAtk_StartTime;

        public SkillSpeechType SpeechType;
        /// <summary>
        /// Created up front so a shot with no speech entries still has a collection to read.
        /// </summary>
        public IdAudioCollection<int> SpeechSoundCollection = new IdAudioCollection<int>();

        public bool IsDeadlySkillCost = true;
        public float PauseTime;
    }

    [Serializable]
    public class IntervalActionInfo
    {
        public float SummonerAnimation_DelayTime;
        public int SummonerAnimationIndex;
        public float AttackStartTime;
        public VAHeader Summoner_Effect;
       
        public IdAudioCollection<int> SpeechSoundCollection = new IdAudioCollection<int>();
    }

    /// <summary>
    /// Adds separate monster and summoner values to the keyed skill parameter row.
    /// </summary>
    public class SkillTable : SkillParamKeyTable
    {
        public float MonsterValue;
        public float SummonerValue;
    }

    public class BuffTable : BuffKeyTable
    {
        public float Value;
    }

    [Serializable]
    public class SkillTooltipInfo : IntegerKeyData
    {
        [Serializable]
        public class TooltipInfo
        {
            public string SpriteName;
            public SkillTooltipType TooltipType;
            /// <summary>
            /// Defaults to "0" when a TooltipParam element omits it.
            /// </summary>
            public string NumberForamt = "0";
        }

        [XmlElement("TooltipParam")]
        public List<TooltipInfo> TooltipParams;
    }
}

/*
 * Integer-keyed directing data for a summoner read from XML: timings and effect headers for
 * normal, skill and deadly-skill shots, and VAHeader entries for battle situations. ShotInfo
 * groups one NormalInfo, one SkillInfo and a list of DeadlySkillInfo entries. SituationInfo holds
 * one VAHeader per named event, plus entries that pair an HP ratio or a kill count with an effect.
 * Every VAHeader field, the Situation object and its two lists have initializers, whereas Shot,
 * Normal, Skill and DeadlySkills have none and stay null when their elements are absent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData
{
    [Serializable]
    public class SummonerDirectingInfo : IntegerKeyData
    {
        [Serializable]
        public class ShotInfo
        {
            [Serializable]
            public class NormalInfo
            {
                public float ShotBeginAnimationTime;
                public float ShotDelayTime;

                public VAHeader ShotReadyEffectPath = new VAHeader();
                public VAHeader ShotEndEffectPath = new VAHeader();
            }

            [Serializable]
            public class SkillInfo
            {
                public float ShotAnimation_DelayTime;
                public float ShotBeginAnimationTime;
                public float Shot_DelayTime;

                public VAHeader ShotReadyEffectPath = new VAHeader();
                public VAHeader ShotEndEffectPath = new VAHeader();
            }

            [Serializable]
            public class DeadlySkillInfo
            {
                public int MinMana;
                public float ShotAnimation_DelayTime;
                public float ShotBeginAnimationTime;
                public float Shot_DelayTime;
                public int DeadlySkillShot_AnimationIndex;

                public VAHeader ShotReadyEffectPath = new VAHeader();
                public VAHeader ShotEndEffectPath = new VAHeader();
            }

            public NormalInfo Normal;
            public SkillInfo Skill;

            /// <summary>
            /// Serialized as repeated DeadlySkill elements with no wrapper element; each entry
            /// carries its own timings, animation index and effect headers.
            /// </summary>
            [XmlElement("DeadlySkill")]
            public List<DeadlySkillInfo> DeadlySkills;
        }

        [Serializable]
        public class SituationInfo
        {
            [Serializable]
            public class HpRatio
            {
                public float Ratio;
                public VAHeader EffectPath = new VAHeader();
            }

            [Serializable]
            public class KillMonsterCount
            {
                public int Count;
                public VAHeader EffectPath = new VAHeader();
            }

            public VAHeader LetsGoCapsuleMon = new VAHeader();
            public VAHeader FirstTurn = new VAHeader();
            public VAHeader Appear = new VAHeader();
            public VAHeader ReviveMonster = new VAHeader();
            public VAHeader SummonerActionActivate = new VAHeader();
            public VAHeader ShieldRemoved = new VAHeader();
            public VAHeader TurnPenalty = new VAHeader();
            public VAHeader ForceTurnEndOtherTeam = new VAHeader();
            public VAHeader Win = new VAHeader();
            public VAHeader DefaultDead = new VAHeader();
            public VAHeader NonRageModeDead = new VAHeader();
            public VAHeader MonsterDeadDamageDead = new VAHeader();
            public VAHeader StartRageMode = new VAHeader();

            /// <summary>
            /// A single HpRatio entry, using the same Ratio-plus-effect shape as the
            /// TotalHitSummonerDamage list below.
            /// </summary>
            public HpRatio WinAvailable = new HpRatio();

            /// <summary>
            /// Repeated TotalHitSummonerDamage elements, each pairing a Ratio with its effect
            /// header; nothing here orders or deduplicates them.
            /// </summary>
            [XmlElement("TotalHitSummonerDamage")]
            public List<HpRatio> TotalHitSummonerDamages = new List<HpRatio>();

            /// <summary>
            /// Repeated KillMonsterCount elements under the situation node; an empty list results
            /// when none are present.
            /// </summary>
            [XmlElement("KillMonsterCount")]
            public List<KillMonsterCount> KillMonsterCounts = new List<KillMonsterCount>();
        }

        public ShotInfo Shot;
        /// <summary>
        /// Situation is created eagerly while Shot is not, so code reading Shot must handle null
        /// when the XML has no Shot element.
        /// </summary>
        public SituationInfo Situation = new SituationInfo();
    }
}

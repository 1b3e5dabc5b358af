/*
 * Supplies tooltip figures for a lightning skill from its static skill entry and a penalty buff
 * named by DamagePenaltyBuffId. The constructor records the entry, level and mono flag and
 * resolves that buff from StaticInfoManager. Init then walks the tooltip parameters in order and
 * appends a (type, value) pair for each skill-specific type it recognises. The normal-attack rates
 * come from the penalty buff through GetBuffTableValue. The skill-specific numbers are read
 * straight from the entry, and every other inherited figure reports 0.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class LightningManSkill : ISkillTooltip
    {
        private Common.StaticData.Skill.LightningManSkill _staticInfo = null;
        private BuffInfo _buffInfo = null;

        /// <summary>
        /// The penalty buff is resolved here, once, at construction rather than on each property
        /// read.
        /// </summary>
        public LightningManSkill(Common.StaticData.Skill.LightningManSkill info, int level, bool isMono) : base()
        {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
            this._buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.DamagePenaltyBuffId];
        }
        
        /// <summary>
        /// base.Init runs first. Each tooltip parameter is then matched against the six
        /// skill-specific types, and a match appends one pair to _numbers. The pairs therefore
        /// follow the parameter order, a type listed twice yields two pairs, and any type without a
        /// case is skipped.
        /// </summary>
        public override void Init()
        {
            base.Init();
            for (int i = 0; i < TooltipInfo.TooltipParams.Count; i++)
            {
                switch (TooltipInfo.TooltipParams[i].TooltipType)
                {
                    // Each case pairs the parameter's own type with the property of the same name,
                    // so a new tooltip type needs both a case here and a matching property.
                    case SkillTooltipType.AddNormalDamageRateWhenHit:
                    {
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(
                            TooltipInfo.TooltipParams[i].TooltipType, AddNormalDamageRateWhenHit));
                    }
                        break;
                    
                    case SkillTooltipType.MoveSpeedRate_Small:
                    {
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(
                            TooltipInfo.TooltipParams[i].TooltipType, MoveSpeedRate_Small));
                    }
                        break;
                                    
                    case SkillTooltipType.MoveSpeedRate_Medium:
                    {
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(
                            TooltipInfo.TooltipParams[i].TooltipType, MoveSpeedRate_Medium));
                    }
                        break;
                                    
                    case SkillTooltipType.MoveSpeedRate_Large:
                    {
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(
                            TooltipInfo.TooltipParams[i].TooltipType, MoveSpeedRate_Large));
                    }
                        break;
                                    
                    case SkillTooltipType.HitCountDamageRate_Min:
                    {
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(
                            TooltipInfo.TooltipParams[i].TooltipType, HitCountDamageRate_Min));
                    }
                        break;
                    
                    case SkillTooltipType.HitCountDamageRate_Rate:
                    {
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(
                            TooltipInfo.TooltipParams[i].TooltipType, HitCountDamageRate_Rate));
                    }
                        break;
                }
            }
        }
        
        /// <summary>
        /// The three normal-attack figures read the penalty buff's table, each by a different
        /// status type. The sling, combo, hit, area and movement figures below are fixed at 0 for
        /// this skill.
        /// </summary>
        public override float NormalAttackDamageRate => GetBuffTableValue(_staticInfo.DamagePenaltyBuffId, StatusType.NormalDamageRate);
        public override float AdditionalNormalAttackDamageToSummoner => GetBuffTableValue(_staticInfo.DamagePenaltyBuffId, StatusType.AddNormalDamageToSummoner);
        public override float AdditionalNormalAttackDamageToMonster => GetBuffTableValue(_staticInfo.DamagePenaltyBuffId, StatusType.AddNormalDamageToMonster);
        
        public override float SlingActionDamageRate => 0;
        public override float AdditionalSlingActionDamageToSummoner => 0;
        public override float AdditionalSlingActionDamageToMonster => 0;
        
        public override float ComboActionDamageRate => 0;
        public override float AdditionalComboActionDamageToSummoner => 0;
        public override float AdditionalComboActionDamageToMonster => 0;
        
        public override float DamageReduceRate => 0;
        public override float MaxHitCount => 0;
        public override float Count => 0;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => 0;
        public override float AliveTurn => 0;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => 0;
        
        /// <summary>
        /// This is read from the entry on each access, as stored, with no level-based adjustment in
        /// this class.
        /// </summary>
        public float AddNormalDamageRateWhenHit => _staticInfo.AddNormalDamageRateWhenHit;
        /// <summary>
        /// The three movement rates come from three separate size entries (Small, Medium and
        /// Large), each carrying its own MoveSpeedRate.
        /// </summary>
        public float MoveSpeedRate_Small => _staticInfo.SmallMoveRateInfo.MoveSpeedRate;
        public float MoveSpeedRate_Medium => _staticInfo.MediumMoveRateInfo.MoveSpeedRate;
        public float MoveSpeedRate_Large => _staticInfo.LargeMoveRateInfo.MoveSpeedRate;
        
        /// <summary>
        /// Only the first hit-count tier is shown. With tiers [{Min 3, Rate 0.1}, {Min 6, Rate
        /// 0.2}], this gives 3 and HitCountDamageRate_Rate gives 0.1. An empty tier list gives 0
        /// for both instead of an index failure.
        /// </summary>
        public float HitCountDamageRate_Min => _staticInfo.HitCountDamageRates.Count > 0 ? _staticInfo.HitCountDamageRates[0].Min : 0;
        public float HitCountDamageRate_Rate => _staticInfo.HitCountDamageRates.Count > 0 ? _staticInfo.HitCountDamageRates[0].Rate : 0;

        /// <summary>
        /// No monster filter applies, so this is null rather than an empty list.
        /// </summary>
        public override List<int> ApplyMonsterIds => null;
    }
}

/*
 * Computes the hit total and splash radius from the skill's single missile entry and that
 * missile's splash list. It reports one object and fixes all other figures at 0.
 */
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    /// <summary>
    /// Tooltip figures for the pirates skill: one missile plus splash hits.
    /// </summary>
    class PiratesSkill : ISkillTooltip
    {
        private Common.StaticData.Skill.PiratesSkill _staticInfo = null;

        public PiratesSkill(Common.StaticData.Skill.PiratesSkill info, int level, bool isMono)
        {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
        }
        
        public override float NormalAttackDamageRate => 0;
        public override float SlingActionDamageRate => 0;
        public override float ComboActionDamageRate => 0;
        public override float DamageReduceRate => 0;
        /// <summary>
        /// The MaxHitCount of every splash is added to the one direct hit. Splashes allowing 4 and
        /// 2 hits give 1 + 4 + 2 = 7, and no splashes gives 1.
        /// </summary>
        public override float MaxHitCount => 1 + _staticInfo.MissileInfo.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount);
        public override float Count => 1;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        /// <summary>
        /// Only the first splash's radius is shown. With no splashes, the radius is 0 instead of an
        /// index failure.
        /// </summary>
        public override float Radius => _staticInfo.MissileInfo.SplashInfos.Count == 0 ? 0 : _staticInfo.MissileInfo.SplashInfos[0].Radius;
        public override float AliveTurn => 0;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => 0;
        /// <summary>
        /// No monster filter applies, so this is null rather than an empty list.
        /// </summary>
        public override List<int> ApplyMonsterIds => null;

        public override float AdditionalNormalAttackDamageToSummoner => 0;
        public override float AdditionalNormalAttackDamageToMonster => 0;
        
        public override float AdditionalSlingActionDamageToSummoner => 0;
        public override float AdditionalSlingActionDamageToMonster => 0;

        public override float AdditionalComboActionDamageToSummoner => 0;
        public override float AdditionalComboActionDamageToMonster => 0;
    }
}

/*
 * Reports 0 for every numeric tooltip figure and null for the monster filter. Apart from the
 * constructor recording the entry, level and mono flag, no value here depends on the skill's data
 * or its level.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;
using Common.Types;

namespace Common.SkillTooltip
{
    public class RestorePosition : ISkillTooltip
    {
        private Common.StaticData.Skill.RestorePosition _staticInfo = null;

        public RestorePosition(Common.StaticData.Skill.RestorePosition info, int level, bool isMono) : base()
        {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
        }
        
        /// <summary>
        /// All figures are constants, so changing the static entry or the level leaves this tooltip
        /// unchanged.
        /// </summary>
        public override float NormalAttackDamageRate => 0;
        public override float SlingActionDamageRate => 0;
        public override float ComboActionDamageRate => 0;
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
        /// The monster filter is null rather than an empty list.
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

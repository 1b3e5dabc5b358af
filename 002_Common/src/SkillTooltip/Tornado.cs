/*
 * Maps a tornado skill's data onto the tooltip figures, reading the hit timing and radius and
 * fixing the others at zero or one.
 */
using System.Collections.Generic;

namespace Common.SkillTooltip
{
    /// <summary>
    /// Tooltip figures for a tornado: one tornado of the skill's radius that hits every
    /// HitInterval seconds for HitTime seconds, e.g. 3 hits for 1.5 seconds at 0.5.
    /// </summary>
    public class Tornado : ISkillTooltip
    {
        private Common.StaticData.Skill.Tornado _staticInfo = null;

        public Tornado(Common.StaticData.Skill.Tornado info, int level, bool isMono)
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
        /// The quotient is cast to int, which drops any fraction, then returned as a float: HitTime
        /// 1.6 at HitInterval 0.5 gives 3.2, so 3.
        /// </summary>
        public override float MaxHitCount => (int)(_staticInfo.HitTime / _staticInfo.HitInterval);
        /// <summary>
        /// Count is fixed at one, whatever the data.
        /// </summary>
        public override float Count => 1;
        public override float HitInterval => _staticInfo.HitInterval;
        public override float PushSpeed => 0;
        public override float Radius => _staticInfo.Radius;
        /// <summary>
        /// Damage rates, duration, push and damping are all zero; only MaxHitCount, HitInterval and
        /// Radius read the data.
        /// </summary>
        public override float AliveTurn => 0;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => 0;

        /// <summary>
        /// Null, not an empty list.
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

/*
 * Maps a sealing combo action's data onto the figures that ISkillTooltip exposes, fixing most of
 * them and reading radius and duration from the data.
 */
using System.Collections.Generic;

namespace Common.SkillTooltip
{
    /// <summary>
    /// Tooltip figures for sealing combo actions: one hit over an area of the skill's radius, and
    /// the seal's duration from the skill data.
    /// </summary>
    public class SealComboAction : ISkillTooltip
    {
        private Common.StaticData.Skill.SealComboAction _staticInfo = null;

        public SealComboAction(Common.StaticData.Skill.SealComboAction info, int level, bool isMono)
        {
            // The same data goes to the base member dt and, typed, to _staticInfo, which the
            // Radius and AliveTurn getters read on each access.
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
        }

        /// <summary>
        /// Every damage and reduction rate is fixed at zero, so no damage figure comes from this
        /// tooltip.
        /// </summary>
        public override float NormalAttackDamageRate => 0;
        public override float SlingActionDamageRate => 0;
        public override float ComboActionDamageRate => 0;
        public override float DamageReduceRate => 0;
        public override float MaxHitCount => 1;
        public override float Count => 1;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => _staticInfo.Radius;
        public override float AliveTurn => _staticInfo.AliveTurn;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => 0;

        /// <summary>
        /// Null, not an empty list, so readers of ApplyMonsterIds must check for it.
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

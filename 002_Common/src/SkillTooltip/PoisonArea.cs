/*
 * Supplies tooltip figures for a single area. Its radius, lifetime in turns and damping speed come
 * straight from the static entry. The count is fixed at 1, while the hit count and all damage
 * figures are 0.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class PoisonArea : ISkillTooltip
    {
        private Common.StaticData.Skill.PoisonArea _staticInfo = null;

        public PoisonArea(Common.StaticData.Skill.PoisonArea info, int level, bool isMono) : base()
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
        /// The hit count stays 0 while Count is 1, so a single area is reported with no hit total.
        /// </summary>
        public override float MaxHitCount => 0;
        public override float Count => 1;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => _staticInfo.Radius;
        public override float AliveTurn => _staticInfo.AliveTurn;
        public override float ShieldAliveTurn => 0;
        /// <summary>
        /// Damping is a field of the entry itself here, rather than part of a push setting as in
        /// the laser tooltips.
        /// </summary>
        public override float DampingSpeed => _staticInfo.DampingSpeed;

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

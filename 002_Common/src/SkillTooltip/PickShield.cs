/*
 * Supplies tooltip figures for a shield skill whose only data-driven figure is the shield's
 * lifetime in turns. That value is reported as both the general lifetime and the shield lifetime,
 * and every other figure is 0.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class PickShield : ISkillTooltip
    {
        private Common.StaticData.Skill.PickShield _staticInfo = null;

        public PickShield(Common.StaticData.Skill.PickShield info, int level, bool isMono) : base()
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
        public override float MaxHitCount => 0;
        public override float Count => 0;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => 0;
        /// <summary>
        /// Both lifetimes read ShieldAliveTurn, so a tooltip slot asking for either one shows the
        /// same number of turns.
        /// </summary>
        public override float AliveTurn => _staticInfo.ShieldAliveTurn;
        public override float ShieldAliveTurn => _staticInfo.ShieldAliveTurn;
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

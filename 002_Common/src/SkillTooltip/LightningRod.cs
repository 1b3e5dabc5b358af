/*
 * Supplies tooltip figures for a rod-type skill that reports one object with one hit and a
 * lifetime in turns taken from its static entry. Every damage, area, push and shield figure is a
 * fixed 0.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;
using Common.Types;

namespace Common.SkillTooltip
{
    public class LightningRod : ISkillTooltip
    {
        private Common.StaticData.Skill.LightningRod _staticInfo = null;

        public LightningRod(Common.StaticData.Skill.LightningRod info, int level, bool isMono) : base()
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
        /// The hit count and object count are fixed at 1, independent of the entry and the level.
        /// </summary>
        public override float MaxHitCount => 1;
        public override float Count => 1;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => 0;
        /// <summary>
        /// This is the only figure read from data. It is read on each access, so it always reflects
        /// the entry's current AliveTurn.
        /// </summary>
        public override float AliveTurn => _staticInfo.AliveTurn;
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

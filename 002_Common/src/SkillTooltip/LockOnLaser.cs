/*
 * Supplies tooltip figures for a single laser from its static entry. It reports the hit count, hit
 * interval and radius, plus the push speed and damping from the entry's push settings. The count
 * is fixed at 1, and every damage, lifetime and shield figure is 0.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class LockOnLaser : ISkillTooltip
    {
        private Common.StaticData.Skill.LockOnLaser _staticInfo = null;

        public LockOnLaser(Common.StaticData.Skill.LockOnLaser info, int level, bool isMono) : base()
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
        /// The hit count and hit interval are passed through unchanged from the entry.
        /// </summary>
        public override float MaxHitCount => _staticInfo.MaxHitCount;
        public override float Count => 1;
        public override float HitInterval => _staticInfo.HitInterval;
        /// <summary>
        /// Both push figures come from the same PushInfo object: Speed here, and Damping for
        /// DampingSpeed below.
        /// </summary>
        public override float PushSpeed => _staticInfo.PushInfo.Speed;
        public override float Radius => _staticInfo.Radius;
        public override float AliveTurn => 0;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => _staticInfo.PushInfo.Damping;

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

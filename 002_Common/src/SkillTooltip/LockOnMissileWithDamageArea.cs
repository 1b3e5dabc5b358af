/*
 * Supplies tooltip figures for one missile that leaves a damage area. It reports one object, a hit
 * total derived from the missile's splash list, the damage area's radius, and the skill's lifetime
 * in turns. All damage-rate figures are 0.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class LockOnMissileWithDamageArea : ISkillTooltip
    {
        private Common.StaticData.Skill.LockOnMissileWithDamageArea _staticInfo = null;

        public LockOnMissileWithDamageArea(Common.StaticData.Skill.LockOnMissileWithDamageArea info, int level, bool isMono) : base()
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
        /// This counts one hit per splash entry rather than summing their MaxHitCount. A missile
        /// with two splash entries gives 1 + 2 = 3, whatever hit counts those entries allow.
        /// </summary>
        public override float MaxHitCount => 1 + _staticInfo.MissileInfo.SplashInfos.Count;
        public override float Count => 1;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        /// <summary>
        /// The radius shown is the damage area's, not the radius of any splash.
        /// </summary>
        public override float Radius => _staticInfo.AreaDamage.Radius;
        /// <summary>
        /// The lifetime is read from the skill entry on each access.
        /// </summary>
        public override float AliveTurn => _staticInfo.AliveTurn;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => 0;

        public override List<int> ApplyMonsterIds => null;
        
        public override float AdditionalNormalAttackDamageToSummoner => 0;
        public override float AdditionalNormalAttackDamageToMonster => 0;
        
        public override float AdditionalSlingActionDamageToSummoner => 0;
        public override float AdditionalSlingActionDamageToMonster => 0;

        public override float AdditionalComboActionDamageToSummoner => 0;
        public override float AdditionalComboActionDamageToMonster => 0;
    }
}

/*
 * Supplies tooltip figures for a volley of missiles. The count is the number of missile entries,
 * and the hit total adds up every missile's direct hit and its splash hits. All other figures are
 * fixed at 0.
 */
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class LockOnMissile : ISkillTooltip
    {
        private Common.StaticData.Skill.LockOnMissile _staticInfo = null;

        public LockOnMissile(Common.StaticData.Skill.LockOnMissile info, int level, bool isMono) : base()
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
        /// Each missile counts one direct hit plus the MaxHitCount of each of its splashes. For
        /// example, one missile with splashes allowing 3 and 2 hits and another with none give
        /// (1+5)+(1+0) = 7. An empty missile list gives 0.
        /// </summary>
        public override float MaxHitCount => _staticInfo.MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount));
        /// <summary>
        /// This is the number of missile entries, so it is 0 when the list is empty.
        /// </summary>
        public override float Count => _staticInfo.MissileInfos.Count;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => 0;
        public override float AliveTurn => 0;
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

/*
 * Supplies tooltip figures for several lasers. The count is the number of laser entries, while the
 * hit count, hit interval and push speed are taken from the first laser alone. Every other figure
 * is 0.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class MultiLockOnLaser : ISkillTooltip
    {
        private Common.StaticData.Skill.MultiLockOnLaser _staticInfo = null;

        public MultiLockOnLaser(Common.StaticData.Skill.MultiLockOnLaser info, int level, bool isMono) : base()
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
        /// Only the first laser is read, so lasers with differing settings show the first one's
        /// values. For example, three lasers with MaxHitCount 5, 2 and 2 show Count 3 and
        /// MaxHitCount 5. An empty list gives 0 here, for HitInterval and for PushSpeed, rather
        /// than an index failure.
        /// </summary>
        public override float MaxHitCount => _staticInfo.LaserInfos.Count > 0 ? _staticInfo.LaserInfos[0].MaxHitCount : 0;
        public override float Count => _staticInfo.LaserInfos.Count;
        public override float HitInterval => _staticInfo.LaserInfos.Count > 0 ? _staticInfo.LaserInfos[0].HitInterval : 0;
        /// <summary>
        /// Only the push speed is taken from the first laser's PushInfo; DampingSpeed below stays
        /// 0.
        /// </summary>
        public override float PushSpeed => _staticInfo.LaserInfos.Count > 0 ? _staticInfo.LaserInfos[0].PushInfo.Speed : 0;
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

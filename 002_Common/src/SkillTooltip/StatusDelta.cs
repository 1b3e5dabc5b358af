/*
 * Maps a status-change skill onto the tooltip figures: the damage and reduction rates per status
 * type come from its buff, along with the projectile count and the buff's duration, and the rest
 * stay at zero.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    /// <summary>
    /// Tooltip figures for a status change. The rates and the duration come from the buff it
    /// applies, and Count is the number of projectiles that carry it.
    /// </summary>
    public class StatusDelta : ISkillTooltip
    {
        private Common.StaticData.Skill.StatusDelta _staticInfo = null;
        private BuffInfo _buffInfo = null;

        public StatusDelta(Common.StaticData.Skill.StatusDelta info, int level, bool isMono)
        {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
            // The buff row is looked up once, here, by the skill's BuffId; AliveTurn falls back to
            // zero when this gives null.
            this._buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
        }

        /// <summary>
        /// Each rate asks the base class's GetBuffTableValue for the same BuffId with the
        /// StatusType that matches the figure, so normal, sling and combo damage each get a rate
        /// plus additional values to summoners and to monsters.
        /// </summary>
        public override float NormalAttackDamageRate => GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate);
        public override float AdditionalNormalAttackDamageToSummoner => GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner);
        public override float AdditionalNormalAttackDamageToMonster => GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster);

        public override float SlingActionDamageRate => GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate);
        public override float AdditionalSlingActionDamageToSummoner => GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner);
        public override float AdditionalSlingActionDamageToMonster => GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster);

        public override float ComboActionDamageRate => GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate);
        public override float AdditionalComboActionDamageToSummoner => GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner);
        public override float AdditionalComboActionDamageToMonster => GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster);

        public override float DamageReduceRate => GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate);
        /// <summary>
        /// Hit count, interval, push, radius, shield and damping speed are fixed at zero here,
        /// whatever the data holds.
        /// </summary>
        public override float MaxHitCount => 0;
        /// <summary>
        /// This is the count of the skill's ActiveMoveObject, or zero when it has none; for
        /// example, three projectiles give 3.
        /// </summary>
        public override float Count => _staticInfo.ActiveMoveObject?.Count ?? 0;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => 0;
        public override float AliveTurn => _buffInfo == null ? 0 : _buffInfo.AliveTurn;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => 0;

        public override List<int> ApplyMonsterIds => null;
    }
}

/*
 * Reports tooltip values for a skill whose effect is a buff. Every damage-rate and
 * damage-reduction property reads the buff table for the skill's BuffId at the current level.
 * AliveTurn comes from the buff's static info, and the remaining properties are fixed at zero or
 * null. The constructor sets _level and _isMono, which GetBuffTableValue keys on, before any
 * property is read. It also resolves the buff info once, so AliveTurn does not repeat the lookup.
 */
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using System.Collections.Generic;

namespace Common.SkillTooltip {
    public class DelayedComboAction : ISkillTooltip {
        private Common.StaticData.Skill.DelayedComboAction _staticInfo;
        /// <summary>
        /// Buff static info resolved in the constructor. If the manager yields null, AliveTurn
        /// falls back to 0.
        /// </summary>
        private BuffInfo _buffInfo;

        public DelayedComboAction(Common.StaticData.Skill.DelayedComboAction info, int level, bool isMono) {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
            
            _buffInfo = StaticInfoManager.Instance.BuffInfos[this._staticInfo.BuffId];
        }
        /// <summary>
        /// Tooltip names map onto differently named StatusType members; NormalAttackDamageRate, for
        /// example, reads StatusType.NormalDamageRate. A status the buff does not list in its
        /// TypeList, or one with no row for this level, reads as 0.
        /// </summary>
        public override float NormalAttackDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate); } }
        public override float AdditionalNormalAttackDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner); } }
        public override float AdditionalNormalAttackDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster); } }
        public override float SlingActionDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate); } }
        public override float AdditionalSlingActionDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner); } }
        public override float AdditionalSlingActionDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster); } }
        public override float ComboActionDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate); } }
        public override float AdditionalComboActionDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner); } }
        public override float AdditionalComboActionDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster); } }
        public override float DamageReduceRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate); } }
        public override float MaxHitCount { get { return 0; } }
        public override float Count { get { return 0; } }
        public override float HitInterval { get { return 0; } }
        public override float PushSpeed { get { return 0; } }
        public override float Radius { get { return 0; } }
        public override float AliveTurn { get { return _buffInfo == null ? 0 : _buffInfo.AliveTurn; } }
        public override float ShieldAliveTurn { get { return 0; } }
        public override float DampingSpeed { get { return 0; } }
        public override List<int> ApplyMonsterIds { get { return null; } }
    }
}

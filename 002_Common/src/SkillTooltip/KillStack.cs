/*
 * Reports tooltip values for a kill-stack skill that carries a buff. The damage-rate and
 * damage-reduction properties read the buff table for the skill's BuffId at the current level and
 * table choice. AliveTurn reads the buff's static info, and every other property is a fixed zero
 * or null. The constructor sets the base fields that the buff lookups key on before any property
 * is read.
 */
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using System.Collections.Generic;
namespace Common.SkillTooltip {
    public class KillStack : ISkillTooltip {
        private Common.StaticData.Skill.KillStack _staticInfo;
        private BuffInfo _buffInfo;

        public KillStack(Common.StaticData.Skill.KillStack info, int level, bool isMono) {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;

            // BuffId may be empty. In that case the lookup is skipped and _buffInfo stays null, so
            // AliveTurn returns 0. GetBuffTableValue likewise returns 0 for an empty id, which
            // leaves every buff-based value at 0.
            if (!string.IsNullOrEmpty(this._staticInfo.BuffId)) {
                _buffInfo = StaticInfoManager.Instance.BuffInfos[this._staticInfo.BuffId];
            }
        }
        /// <summary>
        /// Each call repeats the full buff lookup. The value comes from the row keyed by (BuffId,
        /// _level, status); with level 2, for example, ComboActionDamageRate reads the row for
        /// (BuffId, 2, StatusType.ComboDamageRate).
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

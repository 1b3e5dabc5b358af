/*
 * Reports tooltip values for the countdown-bomb skill. The constructor stores the skill's static
 * data, level and table-selection flag on the base fields. Each override returns a fixed number,
 * except Radius, which reads the static data. These values reach the tooltip only through the base
 * Init, which reads just the properties named by the skill's tooltip parameters.
 */
using Common.StaticData.Skill;
using System.Collections.Generic;

namespace Common.SkillTooltip {
    public class CountDownBomb : ISkillTooltip {
        /// <summary>
        /// Same object as the base dt, kept with its concrete type so Radius can read a field that
        /// SkillInfo does not expose.
        /// </summary>
        private Common.StaticData.Skill.CountDownBomb _staticInfo;

        public CountDownBomb(Common.StaticData.Skill.CountDownBomb info, int level, bool isMono) {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
        }
        public override float NormalAttackDamageRate {
            get { return 0; }
        }
        public override float SlingActionDamageRate {
            get { return 0; }
        }
        public override float ComboActionDamageRate {
            get { return 0; }
        }
        public override float DamageReduceRate {
            get { return 0; }
        }
        /// <summary>
        /// MaxHitCount and Count are fixed at 1 and ignore _level. The zero overrides add a 0 entry
        /// only when the tooltip parameters list that type.
        /// </summary>
        public override float MaxHitCount {
            get { return 1; }
        }
        public override float Count {
            get { return 1; }
        }
        public override float HitInterval {
            get { return 0; }
        }
        public override float PushSpeed {
            get { return 0; }
        }
        public override float Radius {
            get { return _staticInfo.Radius; }
        }
        public override float AliveTurn {
            get { return 0; }
        }
        public override float ShieldAliveTurn {
            get { return 0; }
        }
        public override float DampingSpeed {
            get { return 0; }
        }
        public override List<int> ApplyMonsterIds {
            get { return null; }
        }
        public override float AdditionalNormalAttackDamageToSummoner {
            get { return 0; }
        }
        public override float AdditionalNormalAttackDamageToMonster {
            get { return 0; }
        }
        public override float AdditionalSlingActionDamageToSummoner {
            get { return 0; }
        }
        public override float AdditionalSlingActionDamageToMonster {
            get { return 0; }
        }
        public override float AdditionalComboActionDamageToSummoner {
            get { return 0; }
        }
        public override float AdditionalComboActionDamageToMonster {
            get { return 0; }
        }
    }
}

/*
 * Builds the tooltip object for a skill id by reflection, and defines the tooltip for the HP-drain
 * skill, whose only non-default value is AliveTurn. The factory looks up the skill's static info,
 * asks it for its tooltip type, and constructs that type with the info, level and flag. Callers
 * still have to call Init afterwards, because the numbers lists are filled only there.
 */
using Common.StaticInfo;
using System;
using System.Collections.Generic;

namespace Common.SkillTooltip {
    public static class Helper {
        public static ISkillTooltip MakeSkillTooltipInstance(int id, int level, bool isMono) {
            StaticData.Skill.SkillInfo dt = StaticInfoManager.Instance.SkillInfos[id];
            // Activator picks a public constructor whose parameters accept the runtime types of
            // (dt, level, isMono). Each tooltip type therefore needs a constructor taking its
            // concrete static-data type, an int and a bool, as HpDrain has. Otherwise
            // CreateInstance throws, and a type not derived from ISkillTooltip fails the cast.
            return (ISkillTooltip)Activator.CreateInstance(dt.GetTooltipType(), dt, level, isMono);
        }
    }
    public class HpDrain : ISkillTooltip {
        private Common.StaticData.Skill.HpDrain _staticInfo;

        public HpDrain(Common.StaticData.Skill.HpDrain info, int level, bool isMono) {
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
        public override float MaxHitCount {
            get { return 0; }
        }
        public override float Count {
            get { return 0; }
        }
        public override float HitInterval {
            get { return 0; }
        }
        public override float PushSpeed {
            get { return 0; }
        }
        public override float Radius {
            get { return 0; }
        }
        /// <summary>
        /// Read straight from the static data, so unlike the table-based values it does not vary
        /// with _level.
        /// </summary>
        public override float AliveTurn {
            get { return _staticInfo.AliveTurn; }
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

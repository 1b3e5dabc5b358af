/*
 * Abstract base for skill tooltips. It holds the skill's static data, its level and a flag that
 * chooses between two static-data managers, and it turns the skill's tooltip parameter list into
 * two ordered result lists. Subclasses supply the fixed or buff-based properties. The base
 * supplies damage, heal and shield values from the skill table and percent damage from the static
 * data. Init must run after construction and before GetToolTipNumbers or GetIntegerList, which
 * return whatever Init last built; each Init call clears and rebuilds both lists.
 */
using Common.StaticData;
using Common.StaticData.Action;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using System.Collections.Generic;

namespace Common.SkillTooltip {
    public abstract class ISkillTooltip {
        /// <summary>
        /// Set by each subclass constructor, since the base constructor assigns nothing. Id and the
        /// percent-damage properties read it.
        /// </summary>
        protected Common.StaticData.Skill.SkillInfo dt;
        /// <summary>
        /// Level part of every table key built by GetBuffTableValue and GetSkillTableValue.
        /// </summary>
        protected int _level;
        /// <summary>
        /// True selects MonoStaticInfoManager's tables and false selects StaticInfoManager's, for
        /// both table lookups. Buff infos and tooltip infos always come from StaticInfoManager.
        /// </summary>
        protected bool _isMono;

        protected ISkillTooltip() {
        }

        /// <summary>
        /// Looked up anew on every access, keyed by the skill id. Init and the damage properties
        /// read it many times per call.
        /// </summary>
        protected SkillTooltipInfo TooltipInfo {
            get { return StaticInfoManager.Instance.SkillTooltipInfos[Id]; }
        }

        /// <summary>
        /// Id of the stored static data. It keys both the tooltip info lookup and the skill-table
        /// rows read by the damage properties.
        /// </summary>
        public int Id {
            get { return dt.Id; }
        }

        /// <summary>
        /// Each subclass implements these. Init reports them only for tooltip types listed for the
        /// skill, so a constant here shows only when the tooltip asks for it.
        /// </summary>
        public abstract float NormalAttackDamageRate { get; }
        public abstract float AdditionalNormalAttackDamageToSummoner { get; }
        public abstract float AdditionalNormalAttackDamageToMonster { get; }
        public abstract float SlingActionDamageRate { get; }
        public abstract float AdditionalSlingActionDamageToSummoner { get; }
        public abstract float AdditionalSlingActionDamageToMonster { get; }
        public abstract float ComboActionDamageRate { get; }
        public abstract float AdditionalComboActionDamageToSummoner { get; }
        public abstract float AdditionalComboActionDamageToMonster { get; }
        public abstract float DamageReduceRate { get; }
        public abstract float MaxHitCount { get; }
        public abstract float Count { get; }
        public abstract float HitInterval { get; }
        public abstract float PushSpeed { get; }
        public abstract float Radius { get; }
        public abstract float AliveTurn { get; }
        public abstract float ShieldAliveTurn { get; }
        public abstract float DampingSpeed { get; }
        public abstract List<int> ApplyMonsterIds { get; }

        /// <summary>
        /// Returns 0 at the first failed step: an empty id, no buff info, a status the buff does
        /// not list in TypeList, or no table row for (buffId, _level, statusType). For example,
        /// with _isMono false and _level 3, DamageReduceRate is read from StaticInfoManager's
        /// BuffTable row for (buffId, 3, DamageReduceRate).
        /// </summary>
        protected float GetBuffTableValue(string buffId, StatusType statusType) {
            if (string.IsNullOrEmpty(buffId))
                return 0;
            StaticData.BuffInfo buffInfo = StaticInfoManager.Instance.BuffInfos[buffId];
            if (buffInfo == null)
                return 0;
            // Because this check comes before the table lookup, a buff reports 0 for a status it
            // does not list, even if the table holds a row for that status.
            if (!buffInfo.TypeList.Contains(statusType))
                return 0;
            StaticData.Skill.BuffTable buffTable = null;
            // The key carries the level, so the same buff gives different values per level.
            // _isMono only chooses which manager's table is searched.
            if (!_isMono) {
                buffTable = StaticInfoManager.Instance.BuffTable.Get(new BuffKeyType(buffId, _level, statusType));
            } else {
                buffTable = MonoStaticInfoManager.Instance.BuffTable.Get(new BuffKeyType(buffId, _level, statusType));
            }
            if (buffTable == null)
                return 0;
            return buffTable.Value;
        }

        /// <summary>
        /// Unlike the buff lookup, there is no type filter here. A missing row gives 0; otherwise
        /// isMonsterValue picks MonsterValue (the default) or SummonerValue from the row keyed by
        /// (skillId, _level, type).
        /// </summary>
        protected float GetSkillTableValue(int skillId, SkillParamType type, bool isMonsterValue = true) {
            StaticData.Skill.SkillTable skillTable = null;
            if (!_isMono) {
                skillTable = StaticInfoManager.Instance.SkillTable.Get(new SkillKeyType(skillId, _level, type));
            } else {
                skillTable = MonoStaticInfoManager.Instance.SkillTable.Get(new SkillKeyType(skillId, _level, type));
            }
            if (skillTable == null)
                return 0;
            if (!isMonsterValue)
                return skillTable.SummonerValue;
            return skillTable.MonsterValue;
        }
        /// <summary>
        /// Ordered pairs of tooltip type and value, in the order of TooltipParams. A type listed
        /// twice appears twice.
        /// </summary>
        protected List<KeyValuePair<SkillTooltipType, float>> _numbers = new List<KeyValuePair<SkillTooltipType, float>>();
        /// <summary>
        /// List-valued results, filled only for ApplyMonsterIds. The value may be null, since
        /// several subclasses return null for it.
        /// </summary>
        protected List<KeyValuePair<SkillTooltipType, List<int>>> _list = new List<KeyValuePair<SkillTooltipType, List<int>>>();

        public virtual void Init() {
            // Clearing first keeps repeated Init calls from piling up entries. With no tooltip
            // info the method stops here and both lists stay empty.
            _numbers.Clear();
            _list.Clear();
            if (TooltipInfo == null)
                return;
            // Each parameter's type is matched against the known types in turn, and its value is
            // read from the matching property, so subclass overrides decide the numbers. A type
            // with no branch adds nothing. Values are captured when Init runs and are not
            // refreshed until the next call.
            for (int i = 0; i < TooltipInfo.TooltipParams.Count; i++) {
                // The damage, heal, shield and percent branches call the base virtual properties,
                // which subclasses may override. The other number branches call the abstract
                // properties every subclass implements.
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.SummonerDamage) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, SummonerDamage));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.MonsterDamage) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, MonsterDamage));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.PercentSummonerDamage) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, PercentSummonerDamage));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.PercentMonsterDamage) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, PercentMonsterDamage));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.SplashSummonerDamage) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, SplashSummonerDamage));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.SplashMonsterDamage) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, SplashMonsterDamage));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.Hp) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, Hp));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.HpRate) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, HpRate));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.Shield) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, Shield));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.NormalAttackDamageRate) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, NormalAttackDamageRate));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.AdditionalNormalAttackDamageToSummoner) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, AdditionalNormalAttackDamageToSummoner));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.AdditionalNormalAttackDamageToMonster) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, AdditionalNormalAttackDamageToMonster));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.SlingActionDamageRate) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, SlingActionDamageRate));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.AdditionalSlingActionDamageToSummoner) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, AdditionalSlingActionDamageToSummoner));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.AdditionalSlingActionDamageToMonster) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, AdditionalSlingActionDamageToMonster));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.ComboActionDamageRate) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, ComboActionDamageRate));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.AdditionalComboActionDamageToSummoner) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, AdditionalComboActionDamageToSummoner));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.AdditionalComboActionDamageToMonster) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, AdditionalComboActionDamageToMonster));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.DamageReduceRate) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, DamageReduceRate));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.MaxHitCount) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, MaxHitCount));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.Count) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, Count));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.HitInterval) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, HitInterval));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.PushSpeed) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, PushSpeed));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.AliveTurn) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, AliveTurn));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.ShieldAliveTurn) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, ShieldAliveTurn));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.DampingSpeed) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, DampingSpeed));
                    continue;
                }
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.Radius) {
                    _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[i].TooltipType, Radius));
                    continue;
                }
                // The only branch that fills _list instead of _numbers.
                if (TooltipInfo.TooltipParams[i].TooltipType == SkillTooltipType.ApplyMonsterIds) {
                    _list.Add(new KeyValuePair<SkillTooltipType, List<int>>(TooltipInfo.TooltipParams[i].TooltipType, ApplyMonsterIds));
                    continue;
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller holding it sees it cleared and refilled
        /// by the next Init.
        /// </summary>
        public List<KeyValuePair<SkillTooltipType, float>> GetToolTipNumbers() {
            return _numbers;
        }

        /// <summary>
        /// Returns the live list-valued results built by Init, shared with the caller in the same
        /// way as GetToolTipNumbers.
        /// </summary>
        public List<KeyValuePair<SkillTooltipType, List<int>>> GetIntegerList() {
            return _list;
        }

        /// <summary>
        /// The Exists check returns 0 when the tooltip does not list this type. Through Init it
        /// always passes, because Init reaches this property only for a listed SummonerDamage.
        /// Passing false reads the summoner column of the Damage row.
        /// </summary>
        public virtual float SummonerDamage {
            get {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.SummonerDamage))
                    return 0;
                return GetSkillTableValue(Id, SkillParamType.Damage, false);
            }
        }
        /// <summary>
        /// Same Damage row as SummonerDamage, but the monster column.
        /// </summary>
        public virtual float MonsterDamage {
            get {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.MonsterDamage))
                    return 0;
                return GetSkillTableValue(Id, SkillParamType.Damage, true);
            }
        }
        /// <summary>
        /// Splash values use the SubDamage row rather than Damage: the summoner column here, the
        /// monster column in SplashMonsterDamage.
        /// </summary>
        public virtual float SplashSummonerDamage {
            get {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.SplashSummonerDamage))
                    return 0;
                return GetSkillTableValue(Id, SkillParamType.SubDamage, false);
            }
        }
        public virtual float SplashMonsterDamage {
            get {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.SplashMonsterDamage))
                    return 0;
                return GetSkillTableValue(Id, SkillParamType.SubDamage, true);
            }
        }
        /// <summary>
        /// Not gated on TooltipParams: any static data implementing IPercentDamagable reports its
        /// value, and other skills report 0. The local dt shadows the field.
        /// </summary>
        public virtual float PercentSummonerDamage {
            get {
                IPercentDamagable dt = this.dt as IPercentDamagable;
                if (dt != null) {
                    return dt.GetPercentDamageForSummoner();
                }
                return 0;
            }
        }
        /// <summary>
        /// Reports GetPercentDamageForActor under the monster tooltip type.
        /// </summary>
        public virtual float PercentMonsterDamage {
            get {
                IPercentDamagable dt = this.dt as IPercentDamagable;
                if (dt != null) {
                    return dt.GetPercentDamageForActor();
                }
                return 0;
            }
        }
        /// <summary>
        /// Hp, HpRate and Shield each read the monster column of their own skill-table row. Each
        /// returns 0 when the tooltip does not list its type.
        /// </summary>
        public virtual float Hp {
            get {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.Hp))
                    return 0;
                return GetSkillTableValue(Id, SkillParamType.Hp, true);
            }
        }
        public virtual float HpRate {
            get {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.HpRate))
                    return 0;
                return GetSkillTableValue(Id, SkillParamType.HpRate, true);
            }
        }
        public virtual float Shield {
            get {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.Shield))
                    return 0;
                return GetSkillTableValue(Id, SkillParamType.Shield, true);
            }
        }
    }
}

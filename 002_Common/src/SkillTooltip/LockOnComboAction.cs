/*
 * Supplies tooltip figures for a skill that applies the buff given by BuffId to monsters whose
 * combo action is of a listed type. All damage-rate and damage-reduction figures are read from
 * that buff through GetBuffTableValue. The lifetime comes from the static entry, and hit, area and
 * movement figures are 0. ApplyMonsterIds builds the list of affected monster ids from the actor
 * and combo-action tables on its first read and keeps it.
 */
using System;
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    public class LockOnComboAction : ISkillTooltip
    {
        private Common.StaticData.Skill.LockOnComboAction _staticInfo = null;
        private BuffInfo _buffInfo = null;
        private List<int> _monsterIds = null;
        
        public LockOnComboAction(Common.StaticData.Skill.LockOnComboAction info, int level, bool isMono) : base()
        {
            this.dt = info;
            this._staticInfo = info;
            this._level = level;
            this._isMono = isMono;
            this._buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
        }
        
        /// <summary>
        /// The normal, sling and combo figures and the damage reduction all read the same buff,
        /// differing only in the StatusType requested.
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
        public override float MaxHitCount => 0;
        public override float Count => 0;
        public override float HitInterval => 0;
        public override float PushSpeed => 0;
        public override float Radius => 0;
        /// <summary>
        /// The lifetime comes from the skill entry, not from the buff.
        /// </summary>
        public override float AliveTurn => _staticInfo.AliveTurn;
        public override float ShieldAliveTurn => 0;
        public override float DampingSpeed => 0;

        /// <summary>
        /// The list is built lazily. The first read scans every actor and stores the result, and
        /// later reads return that same list, so changes to the static tables made afterwards are
        /// not reflected. An empty result is still non-null and is not rebuilt.
        /// </summary>
        public override List<int> ApplyMonsterIds
        {
            get
            {
                if (_monsterIds == null)
                {
                    _monsterIds = new List<int>();
                    foreach (var actor in StaticInfoManager.Instance.ActorInfos.GetList())
                    {
                        // Hidden actors and actors with a zero combo id are skipped before the
                        // combo-action table is consulted.
                        if (actor.IsHide == false && actor.ComboActionInfoId != 0)
                        {
                            // The match uses the runtime class name of the combo-action entry
                            // (Type.Name, without namespace), so ApplyComboActionTypes must hold
                            // those class names exactly. Each qualifying actor is added once,
                            // since every actor is visited once.
                            string comboName = StaticInfoManager.Instance.ComboActionInfos[actor.ComboActionInfoId].GetType().Name;
                            if (_staticInfo.ApplyComboActionTypes.Contains(comboName))
                            {
                                _monsterIds.Add(actor.Id);
                            }
                        }
                    }
                }
                return _monsterIds;
            }
        }
    }
}

/*
 * Scales the owner's model by its size class for a number of turns. It can also change the owner's
 * move id, override the owner's hit effect, add a buff, heal, seal combos and damage defenders it
 * touches. ActiveSkill applies everything at once. SetSkillResult clears IsDoing right away, so
 * the skill does not block the turn. TurnEnd reverses the scale, optionally freezing the owner,
 * once the remaining turns are at or below zero or the owner is dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Common.Types;
using Effect;
using Utility;
using AnimationCurve = UnityEngine.AnimationCurve;

namespace Skill
{
    public class ChangeSize : SkillImpl
    {
        private Common.StaticData.Skill.ChangeSize _staticInfo;

        /// <summary>
        /// Scale applied in DoAttackSkillAction, kept so TurnEnd can reverse it.
        /// </summary>
        private float _scale;

        private bool isChangeSize = false;


        private AnimationCurve _changeSizeCurve;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _staticInfo = _intergrateInfo as Common.StaticData.Skill.ChangeSize;

            _changeSizeCurve = SingletonMonoBehaviour<Pool.ScriptableObjectSharer>.Instance.AnimationCurves.ChangeSizeCurve;
            if (_changeSizeCurve == null)
            {
                Debug.LogError("ChangeSize Curve null");
            }
        }

        public override void SetSkillResult(List<Controllers.SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            IsDoing = false;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            int moveId = 0;

            // The move override depends on the owner's current move type: sling owners use
            // SlingMoveId and parabolic owners use ParabolicMoveId. A configured value of 0 keeps
            // the existing move id.
            if(Owner.MoveController.StaticInfo is Common.StaticData.SlingInfo)
            {
                if(_staticInfo.SlingMoveId != 0)
                {
                    moveId = _staticInfo.SlingMoveId;
                }
            }
            else if(Owner.MoveController.StaticInfo is Common.StaticData.ParabolicInfo)
            {
                if(_staticInfo.ParabolicMoveId != 0)
                {
                    moveId = _staticInfo.ParabolicMoveId;
                }
            }

            if (moveId != 0)
            {
                owner.MoveController.MoveId = moveId;
            }
            // Null when no override path is configured; TurnEnd clears it again.
            owner.OverrideDefenderHitEffect = _staticInfo.OverrideDefenderHitEffectPath?.GetValue();

            _remainTurn = _staticInfo.AliveTurn;

            DoAttackSkillAction();
        }

        public override void DoAttackSkillAction()
        {  
            base.DoAttackSkillAction();

            // Size types other than small, medium or large keep a scale of 1.0.
            float scaleValue = 1.0F;

            if(Owner.Info.ActorInfo.PusingInfo.SizeType == SizeType.SMALL)
            {
                scaleValue = _staticInfo.SmallModelScale;
            }
            else if(Owner.Info.ActorInfo.PusingInfo.SizeType == SizeType.MEDIUM)
            {
                scaleValue = _staticInfo.MediumModelScale;
            }
            else if(Owner.Info.ActorInfo.PusingInfo.SizeType == SizeType.LARGE)
            {
                scaleValue = _staticInfo.LargeModelScale;
            }

            _scale = scaleValue;

            Owner.ChangeModelSize(_changeSizeCurve, scaleValue, false, Controllers.ScaleController.ScaleType.Skill);
            isChangeSize = true;

            if(_staticInfo.SizeUpEffect != null)
            {
                EffectManager.Instance.Attach(Owner.gameObject, _staticInfo.SizeUpEffect.GetValue());
            }

            // Only the presence of a Buff result matters here; its value is not read.
            var found = _resultInfos.Find(e => e.Param.Key == Common.Types.SkillResultParameterType.Buff);
            if (found != null)
            {
                Owner.AddBuff(_staticInfo.BuffId, Level, 1, false);
            }

            found = _resultInfos.Find(e => e.Param.Key == Common.Types.SkillResultParameterType.Heal);
            if (found != null)
            {
                // The heal amount is the Heal result's value parsed as an integer.
                Owner.RecoverHp(int.Parse(found.Param.Value));
            }

            if(_staticInfo.IsSelfSealCombo)
            {
                Owner.SealComboAction(_staticInfo.AliveTurn);
            }
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            base.Hit(defender, isBackAttack);

            // Matches by serial and removes the entry afterwards. A second hit on the same
            // defender uses another matching entry, if any, or does nothing.
            Controllers.SkillResultInfo found = _resultInfos.Find(e => e.HitActor != null && e.HitActor.Serial == defender.Serial);

            if(found != null)
            {
                if(found.HitActor != null)
                {
                    Owner.Hit(found.HitActor, float.Parse(found.Param.Value), AttackType.Critical, _staticInfo.HitEffectPath?.GetValue(), _staticInfo.Id);
                }

                _resultInfos.Remove(found);
            }
        }

        /// <summary>
        /// Re-applies the size change after a delay; it is skipped if the owner is gone by then.
        /// </summary>
        IEnumerator DelayChangeModel(AnimationCurve curve, float scale, float delayTime, bool isReverse)
        {
            yield return new WaitForSeconds(delayTime);

            if(Owner == null)
            {
                yield break;
            }

            Owner.ChangeModelSize(curve, scale, isReverse, Controllers.ScaleController.ScaleType.Skill);
        }

        public override void Arrived()
        {
            base.Arrived();
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            // Without an owner there is nothing to restore, so the skill simply ends.
            if(Owner == null)
            {
                SkillEnd();
                return;
            }

            if (_remainTurn <= 0 || Owner.IsDead)
            {
                // Freeze and the size-down effect apply only to a living owner. The scale reversal
                // below runs in both cases.
                if (Owner.IsDead == false)
                {
                    float duration = 0.0F;
                    if(_staticInfo.ChangeSizeFreezeInfo != null)
                    {
                        Owner.Freeze(_staticInfo.ChangeSizeFreezeInfo, Owner);
                        duration = _staticInfo.ChangeSizeFreezeInfo.Duration;
                    }

                    if (_staticInfo.SizeDownEffect != null)
                    {
                        EffectManager.Instance.Attach(Owner.gameObject, _staticInfo.SizeDownEffect.GetValue());
                    }
                }

                // Reverses the stored scale with the same curve used to grow.
                StartCoroutine(DelayChangeModel(_changeSizeCurve, _scale, 0.0F, true));
                Owner.OverrideDefenderHitEffect = null;
                SkillEnd();
            }
        }
    }
}

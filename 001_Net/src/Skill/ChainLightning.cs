/*
 * Sends one projectile hopping along a chain of targets. A Hit call in the Ready state moves the
 * skill to Hit. UpdateAction then moves to Active at the Frame result's frame, and launches the
 * projectile toward the CreateMoveObject entry at _index once that entry's frame is reached. On
 * arrival, the target is damaged and _index advances. After HitInterval, the state returns to
 * Active with the next hop starting from that target. The skill finishes once the LateFrame frame
 * has passed and every entry has been launched.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Common.Types;

namespace Skill
{
    public class ChainLightning : SkillImpl
    {
        private Projectile.TargetProjectile _missile;
        private Common.StaticData.Skill.ChainLightning _staticInfo;

        /// <summary>
        /// _activeFrame and _endFrame stay 0 when their results are absent, which makes those steps
        /// happen on the first frame checked.
        /// </summary>
        private int _activeFrame;
        private int _endFrame;

        private Actor _summoner;
        /// <summary>
        /// Start point of the next hop: the summoner at first, then the last target reached.
        /// </summary>
        private ActorBase _from;

        private List<Controllers.SkillResultInfo> _damageList = new List<Controllers.SkillResultInfo>();

        private enum State
        {
            Ready,
            Hit,
            Active,
            MissileActive,
        }

        State _currentState;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _staticInfo = _intergrateInfo as Common.StaticData.Skill.ChainLightning;
            if (_staticInfo.ActiveMoveObject != null)
            {
                GameObject go = new GameObject("Projectile");
                go.transform.parent = transform;
                _missile = Helper.AddComponentByType(go, _staticInfo.ActiveMoveObject.GetType());
                _missile.OnArrived += OnProjectileArrived;
                _missile.Init(_staticInfo.ActiveMoveObject);
            }
        }

        public override void SetSkillResult(List<Controllers.SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            Controllers.SkillResultInfo find = _resultInfos.Find(e => e.Param.Key == Common.Types.SkillResultParameterType.Frame);
            _activeFrame = 0;
            if (find != null)
            {
                _activeFrame = find.FrameCount;
            }

            _endFrame = 0;
            find = _resultInfos.Find(e => e.Param.Key == Common.Types.SkillResultParameterType.LateFrame);
            if (find != null)
            {
                _endFrame = find.FrameCount;
            }

            // Chain targets in result order; _index points at the next one to launch.
            _damageList = _resultInfos.FindAll(e => e.Param.Key == Common.Types.SkillResultParameterType.CreateMoveObject);
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _currentState = State.Ready;

            _summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);
            _from = _summoner;
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            // Only the first hit while Ready starts the chain; later hits are ignored.
            if(_currentState != State.Ready)
            {
                return;
            }

            base.Hit(defender, isBackAttack);

            _currentState = State.Hit;

            Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnShowSkillMarking, new Events.OnShowSkillMarkingParam(defender.Serial, _staticInfo.Id));
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            _resultInfos.Clear();
            SkillEnd();
        }

        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
            {
                return;
            }

            if(_currentState == State.Hit)
            {
                if (_activeFrame <= frameCount)
                {
                    _currentState = State.Active;

                    DoAttackSkillAction();

                    Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnSkillAttack, new Events.OnSkillAttackParam(Id, _resultInfos[_index].HitActor.Serial));
                }
            }

            if (_currentState == State.Active)
            {
                // Both branches break, so this is a single check that launches at most one
                // projectile per frame. MissileActive then blocks further launches until the
                // arrival delay finishes.
                while (_index < _damageList.Count)
                {
                    if (_damageList[_index].FrameCount <= frameCount)
                    {
                        _missile.Active(_from, _damageList[_index].HitActor, float.Parse(_damageList[_index].Param.Value), Vector3.back);
                        _currentState = State.MissileActive;
                        break;
                    }
                    break;
                }
            }

            // Ends only when the late frame has passed and every chain entry has been consumed.
            if (_endFrame <= frameCount && _damageList.Count <= _index)
            {
                IsDoing = false;
                return;
            }
        }

        public void OnProjectileArrived(ActorBase target, Vector3 position, float damage)
        {
            DoHitCameraShake();

            Owner.Hit(target, damage, AttackType.Critical, _staticInfo.HitEffectPath?.GetValue(), _staticInfo.Id);

            _index++;

            // Waits HitInterval before the chain may continue from the target just hit.
            StartCoroutine(MissileActiveDelayCoroutine(target, _staticInfo.HitInterval));
        }

        private IEnumerator MissileActiveDelayCoroutine(ActorBase target, float delay)
        {
            yield return new WaitForSeconds(delay);

            _currentState = State.Active;
            _from = target;
        }

    }
}

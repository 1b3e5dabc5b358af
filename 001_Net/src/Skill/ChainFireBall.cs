/*
 * Runs a multi-missile skill in two phases. In the Ready phase, time since activation accumulates
 * until it reaches the delay taken from the Frame result; during that time, marking results are
 * announced by frame. Then the Lunch coroutine fires one projectile per CreateMoveObject result in
 * turn. Each arrival deals damage, and the arrival that matches the missile count clears the
 * results and ends the skill. SetInfo builds the projectiles, and SetSkillResult must run before
 * ActiveSkill because the later steps read the counts and lists it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Common.Types;
using Effect;

namespace Skill
{
    public class ChainFireBall : SkillImpl
    {
        /// <summary>
        /// Pool of projectiles created once in SetInfo and reused on every activation, indexed by
        /// launch order in Lunch.
        /// </summary>
        private List<Projectile.TargetProjectile> _projectiles = null;
        private List<Actions.Effect.MoveTargetPositionWithMissileInfo> _missile = null;

        private int _arrivedCount=0;

        private enum State
        {
            Ready,
            Active,
        }

        private Common.StaticData.Skill.ChainFireBall _staticInfo;
        private Actor _summoner = null;
        private bool _arrive = false;

        private List<Vector3> _shotDirList = null;

        private float _activeTime = 0.0F;
        private int _missileCount = 0;
        Dictionary<int, int> _markingList = null;
        List<Controllers.SkillResultInfo> _markingInfos = null;

        State _currentState;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _markingList = new Dictionary<int, int>();
            _markingInfos = new List<Controllers.SkillResultInfo>();
            _staticInfo = _intergrateInfo as Common.StaticData.Skill.ChainFireBall;
            
            _projectiles = new List<Projectile.TargetProjectile>();

            //메테오 샷에 대한 정보(각도, 거리 등..)
            if(_staticInfo.ActiveMoveObject != null)
            {
                Common.StaticData.Skill.Projectile.Homing homingInfo = _staticInfo.ActiveMoveObject as Common.StaticData.Skill.Projectile.Homing;

                if(homingInfo != null)
                {
                    // Launch directions read from the homing data; Lunch cycles through them by
                    // result index.
                    _shotDirList = new List<Vector3>();

                    //메테오 샷에 대한 정보(각도, 거리 등..)
                    for (int i = 0; i < homingInfo.DeployDirs.Count; i++)
                    {
                        _shotDirList.Add(homingInfo.DeployDirs[i].Convert());
                    }
                }

                // One child projectile is created for each of ActiveMoveObject.Count. Each reports
                // back through OnMissileArrived.
                for (int i = 0; i < _staticInfo.ActiveMoveObject.Count; i++)
                {
                    // The component type comes from the runtime type of ActiveMoveObject, so every
                    // projectile shares that movement type.
                    Projectile.TargetProjectile projectile = Helper.AddComponentByType(new GameObject("Projectile_" + i) { transform = { parent = transform } }, _staticInfo.ActiveMoveObject.GetType());
                    projectile.OnArrived += OnMissileArrived;
                    projectile.Init(_staticInfo.ActiveMoveObject);

                    _projectiles.Add(projectile);
                }
            }
        }

        public override void SetSkillResult(List<Controllers.SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            // Number of arrivals that ends the skill in OnMissileArrived.
            _missileCount = _resultInfos.FindAll(e => e.Param.Key == Common.Types.SkillResultParameterType.CreateMoveObject).Count;

            var found = _resultInfos.Find(e => e.Param.Key == Common.Types.SkillResultParameterType.Frame);

            if(found != null)
            {
                // Converts the server frame delay to seconds for Update; for example, 30 frames at
                // a fixed step of 0.02 gives 0.6 seconds before launch.
                _activeTime = found.FrameCount * Time.fixedDeltaTime;
            }

            // UpdateAction stops at the first entry still in the future, so this list is expected
            // in ascending FrameCount order.
            _markingInfos = _resultInfos.FindAll(e => e.Param.Key == Common.Types.SkillResultParameterType.Marking);
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            // Reset so a reused skill counts arrivals from zero.
            _arrivedCount = 0;
            Owner = owner;
            _summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

            for (int i = 0; i < _projectiles.Count; i++)
            {
                // Every projectile starts from the summoner's position.
                _projectiles[i].transform.position = _summoner.transform.position;
            }

            // Ready lets Update count toward launch and lets UpdateAction announce markings.
            _currentState = State.Ready;
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }

        IEnumerator Lunch()
        {    
            // i walks every result while missileIndex counts only CreateMoveObject entries, so the
            // two can differ.
            int missileIndex = 0;
            for (int i = 0; i < _resultInfos.Count; i++)
            {
                // Stops once every pooled projectile has been launched.
                if (missileIndex >= _projectiles.Count)
                {
                    Debug.LogError("Invalid MissileIndex");
                    break;
                }

                Controllers.SkillResultInfo info = _resultInfos[i];
                if (info.Param.Key != Common.Types.SkillResultParameterType.CreateMoveObject)
                {
                    continue;
                }    

                Vector3 dir = Vector3.back;

                // Direction is chosen by result index, not missile index, and wraps. With 3
                // directions, i = 4 uses direction 1. Without homing directions, Vector3.back is
                // used.
                int dirIndex = i;

                if (_shotDirList != null && _shotDirList.Count != 0)
                {
                    if (dirIndex >= _shotDirList.Count)
                    {
                        dirIndex %= _shotDirList.Count;
                    }

                    dir = _shotDirList[dirIndex];
                }

                Actor summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);
                // With ChainAttackAnimationIndex at -1, only the first missile plays the
                // animation, sound and speech bubble and waits for the start time. Otherwise every
                // missile does.
                if (_staticInfo.ChainAttackAnimationIndex != -1 || (_staticInfo.ChainAttackAnimationIndex == -1 && missileIndex == 0))
                {
                    // Animations alternate. Missiles 0, 1, 2 use the summoner attack, the chain
                    // attack, then the summoner attack again.
                    int animationIndex = missileIndex % 2 == 0 ? _staticInfo.SummonerSkillAttackAnimationIndex : _staticInfo.ChainAttackAnimationIndex;
                    summoner.AnimationController.Skill_Attack(animationIndex);
                    EffectManager.Instance.PlayUISound(_intergrateInfo.ShotAction.SpeechSoundCollection.Get(_summoner.Id));
                    StartCoroutine(ShowSpeechBubble());

                    yield return new WaitForSeconds(_staticInfo.ShotAction.SkillAtk_StartTime);

                    StartCoroutine(AttachEffect(0, _intergrateInfo.ShotAction.SkillAtk_Summoner_Effect_Path?.GetValue()));
                }

                // Damage is parsed from the result's string value; float.Parse throws if it isn't
                // numeric.
                _projectiles[missileIndex].Active(_summoner, info.HitActor, float.Parse(info.Param.Value), dir);
                Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnSkillAttack, new Events.OnSkillAttackParam(Id, info.HitActor.Serial));

                missileIndex++;

                // HitTime spaces out successive launches.
                yield return new WaitForSeconds(_staticInfo.HitTime);
            }

            // Holds until the last arrival clears IsDoing, then lingers 0.4 seconds.
            while(IsDoing)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.4F);
        }

        /// <summary>
        /// Announces each marking whose frame has arrived, removing it so the next pending one is
        /// always at index 0.
        /// </summary>
        public override void UpdateAction(int frameCount)
        {
            base.UpdateAction(frameCount);

            if(_currentState != State.Ready)
            {
                return;
            }

            int i = 0;
            while(i < _markingInfos.Count)
            {
                Controllers.SkillResultInfo info = _markingInfos[i];

                if(info.FrameCount > frameCount)
                {
                    break;
                }

                Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnShowSkillMarking, new Events.OnShowSkillMarkingParam(info.HitActor.Serial, _staticInfo.Id));
                _markingInfos.Remove(info);
            }
        }

        private void Update()
        {
            if(!IsDoing)
            {
                return;
            }

            if(_currentState != State.Ready)
            {
                return;
            }

            _time += Time.deltaTime;

            // Once the delay has elapsed, attached marking effects are detached and Lunch starts.
            // Switching to Active keeps Lunch from starting more than once.
            if(_activeTime <= _time)
            {
                {
                    var iter = _markingList.GetEnumerator();
                    while(iter.MoveNext())
                    {
                        EffectManager.Instance.Detach(iter.Current.Value);
                    }
                }

                _markingList.Clear();

                StartCoroutine(Lunch());
                _currentState = State.Active;
            }
        }

        public override void DoAttackSkillAction()
        {
        }

        void OnMissileArrived(ActorBase target, Vector3 position, float damage)
        {
            DoHitCameraShake();

            // Every missile hit is applied as a Critical attack with the damage carried by the
            // projectile.
            Owner.Hit(target, damage, AttackType.Critical, _staticInfo.HitEffectPath?.GetValue(), _staticInfo.Id);

            if(++_arrivedCount == (_missileCount))
            {
                _resultInfos.Clear();
                IsDoing = false;
            }
        }
    }
}

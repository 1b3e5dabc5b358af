/*
 * Drives an explosion skill whose target is either fixed to the team's summoner, or the first
 * actor hit while Ready, with arrival falling back to the owner. Once the frame count reaches the
 * SkillActive frame from the result, a coroutine removes the marking, waits, plays the attack,
 * waits again and triggers the explosion at the target. UpdateAction then applies Damage results
 * frame by frame, and IsDoing clears when the explosion reports done. SetInfo must run before
 * ActiveSkill, since it creates the explosion object that ActiveSkill initializes.
 */
using System.Collections;
using UnityEngine;
using Projectile;
using Common.Types;
using Utility;
using Controllers;
using System.Collections.Generic;
using Effect;
using Events;
using Common.StaticData;
using StaticData = Common.StaticData;

namespace Skill
{
	public class BoomShot : SkillImpl
	{
		private enum State
		{
			Ready,
			Hit,
			Active,
		}

		bool _isExploded;
		bool _isActiveProjectile;
		Explosion _projectile;
		TargetProjectile _activeMoveObject;
		Actor _summoner;
		float _hitTime;
		StaticData.Skill.BoomShot _skillInfo;
		ActorBase _target;
		float _activeTime;
		/// <summary>
		/// Handle returned by EffectManager.Attach for the target marking; reset to 0 once the
		/// coroutine detaches it.
		/// </summary>
		int _markingEffectSerial;
		State _currentState;

		void Start()
		{
		}

		public override void SetInfo(int id, int level, int serial)
		{
            base.SetInfo(id, level, serial);
            _skillInfo = (StaticData.Skill.BoomShot)_intergrateInfo;
            // The moving object is optional; its component type comes from the runtime type of the
            // configured data.
            if (_skillInfo.ActiveMoveObject != null)
			{
                GameObject projectileObject = new GameObject("Projectile");
                projectileObject.transform.parent = this.transform;
				_activeMoveObject = Helper.AddComponentByType(projectileObject, _skillInfo.ActiveMoveObject.GetType());
				_activeMoveObject.OnArrived += OnActiveMoveArrive;
				_activeMoveObject.Init(_skillInfo.ActiveMoveObject);
			}

            // The explosion child sits at the skill's local origin; its OnDone ends the skill and
            // OnEffectAttached freezes the target.
            GameObject explosionObject = new GameObject("BoomShot");
            explosionObject.transform.parent = this.transform;
            _projectile = explosionObject.AddComponent<Explosion>();
            _projectile.OnDone += OnDoneExplosion;
			_projectile.OnEffectAttached += OnEffectAttached;
			_projectile.transform.localPosition = Vector3.zero;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
			
			SkillResultInfo skillActiveInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.SkillActive);
			// Without a SkillActive entry (nothing was hit) the explosion goes off as soon as the
			// target is set.
			_activeTime = skillActiveInfo != null ? skillActiveInfo.FrameCount : 0;
        }

		public override void ActiveSkill(Actor owner)
		{
			base.ActiveSkill(owner);
            // Results from the previous use are dropped, so only the list passed to the next
            // SetSkillResult is replayed.
            _resultInfos.Clear();
			_isExploded = false;
			_isActiveProjectile = false;
			if (_activeMoveObject != null)
			{
				_activeMoveObject.transform.position = owner.transform.position;
			}
			_projectile.Init(_skillInfo.ExplosionEffectPath?.GetValue());
			_summoner = owner.GetActorContainer().GetSummoner(owner.Team);

			// A fixed target skips Ready, so later Hit calls are ignored and only _activeTime
			// delays the explosion.
			if (_skillInfo.IsFixedTarget == true)
			{
				_currentState = State.Hit;
				_target = _summoner;
			}
			else
			{
				_currentState = State.Ready;
				_target = null;
			}
		}

		public override void Hit(ActorBase defender, bool isBackAttack)
		{
			// Only the first hit while Ready picks the target; later hits return before base.Hit
			// runs.
			if (_currentState != State.Ready)
				return;
			base.Hit(defender, isBackAttack);
			_currentState = State.Hit;
			_target = defender;
			_markingEffectSerial = SingletonMonoBehaviour<Effect.EffectManager>.Instance.Attach(_target.gameObject, _skillInfo.MarkingEffectPath?.GetValue());
			EventSystem.Instance.SendMessage(
				EventAttributeType.OnShowSkillMarking,
				new OnShowSkillMarkingParam(_target.Serial, _skillInfo.Id));
		}

		public override void Arrived()
		{
			base.Arrived();

			// If the shot arrives without hitting anything, the owner becomes the target, so the
			// explosion still has a position.
			if (_currentState == State.Ready)
			{
				_currentState = State.Hit;
				_target = Owner;
			}
		}

		public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
		{
			base.TurnEnd(currentTurnTeam);
			SkillEnd();
		}

		public override void UpdateAction(int frameCount)
		{
			if (IsDoing == false)
				return;
			
			// Example: with _activeTime 30, frames 0–29 wait in Hit; frame 30 switches to Active
			// and starts the coroutine once, and the Active block below runs in that same frame.
			if (_currentState == State.Hit && _activeTime <= frameCount)
			{
				_currentState = State.Active;
				DoAttackSkillAction();
			}

			if (_currentState == State.Active)
			{
				// _index walks the results in list order and stops at the first entry whose frame
				// is still ahead, so later entries wait even if due. Non-Damage entries are only
				// skipped.
				while (_index < _resultInfos.Count)
				{
					SkillResultInfo info = _resultInfos[_index];
					if (frameCount < info.FrameCount)
						break;
					if (info.Param.Key == SkillResultParameterType.Damage)
					{
						Owner.Hit(info.HitActor, float.Parse(info.Param.Value), AttackType.Skill, hitEffectPath: _skillInfo.HitEffectPath?.GetValue(), skillId: _skillInfo.Id);
					}
					_index++;
				}
			}
		}

		private IEnumerator DoAttackSkillActionCoroutine()
		{
			// The marking is removed before the animation delay, so it disappears as the attack
			// starts.
			EffectManager.Instance.Detach(_markingEffectSerial);
			_markingEffectSerial = 0;
			yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_Animation_DelayTime);
			base.DoAttackSkillAction();
			EventSystem.Instance.SendMessage(EventAttributeType.OnSkillAttack,
				new OnSkillAttackParam(Id, _target.Serial));
			yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_StartTime);
			Explosion();
		}

		public override void DoAttackSkillAction()
		{
			StartCoroutine(DoAttackSkillActionCoroutine());
		}

		public void Explosion()
		{
			_isActiveProjectile = true;
			_projectile.Active(_target, 0, _skillInfo.AliveTime, _skillInfo.Radius, _target.transform.position, true);
			// An empty result list means nothing was hit and selects the no-hit camera shake.
			if (_resultInfos == null || _resultInfos.Count == 0)
			{
				DoNoHitCameraShake();
			}
			else
				DoHitCameraShake();
		}

		public void OnDoneExplosion()
		{
			IsDoing = false;
		}

		public void OnEffectAttached()
		{
			_target.Freeze(_skillInfo.ExplosionFreezeInfo, _target);
		}

		public void OnActiveMoveArrive(ActorBase target, Vector3 position, float damage)
		{
			if (_target == null)
				_target = Owner;
		}
    }
}

/*
 * Applies a turn-limited skill that buffs and marks the actor the result reports as hit, then ends
 * itself at a later TurnEnd. ActiveSkill resets the target and turn count and starts the attack.
 * SetSkillResult picks Active or End from the results, and TurnEnd closes the skill.
 */
using Common;
using Controllers;
using Events;
using System.Collections.Generic;
using Utility;
using StaticData = Common.StaticData;

namespace Skill
{
	internal class Betray : SkillImpl
	{
		private enum State
		{
			Active,
			End,
		}

		private StaticData.Skill.Betray _staticInfo;
		private Actor _target;
		private State _currentState;

		public override void SetInfo(int id, int level, int serial)
		{
			base.SetInfo(id, level, serial);
			this._staticInfo = (StaticData.Skill.Betray)_intergrateInfo;
		}

		public override void SetSkillResult(List<SkillResultInfo> infos)
		{
			base.SetSkillResult(infos);
			SkillResultInfo info = _resultInfos.Find(e => e.Param.Key == Common.Types.SkillResultParameterType.SkillActive);
			// State starts as End, so a result list without a SkillActive entry ends the skill at
			// the next TurnEnd.
			_currentState = State.End;
			if (info != null)
			{
				_currentState = State.Active;
				_target = info.HitActor as Actor;
				_target.AddBuff(_staticInfo.BuffId, Level, 1, false);
				EventSystem.Instance.SendMessage(
					EventAttributeType.OnShowSkillMarking,
					new OnShowSkillMarkingParam(_target.Serial, _staticInfo.Id));
			}
			IsDoing = false;
		}

		public override void ActiveSkill(Actor owner)
		{
			base.ActiveSkill(owner);
			_remainTurn = _staticInfo.AliveTurn;
			_target = null;
			DoAttackSkillAction();
		}

		public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
		{
			base.TurnEnd(currentTurnTeam);
			// Any one condition ends the skill; with no target set, the attack event is skipped
			// but SkillEnd still runs.
			if (_remainTurn <= 0 ||
				_currentState == State.End ||
				(_target != null && _target.IsDead == true))
			{
				if (_target != null)
				{
					EventSystem.Instance.SendMessage(
						EventAttributeType.OnSkillAttack,
						new OnSkillAttackParam(_staticInfo.Id, _target.Serial));
				}
				SkillEnd();
			}
		}
	}
}

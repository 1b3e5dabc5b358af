using System.Collections;
using System.Collections.Generic;
using Common.Locale;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Controllers;
using DynamicInfo;
using Events;
using Mission.Conditions;
using UI2.Mission;
using UnityEngine;

namespace Mission
{
    /// <summary>
    /// Plays the steps of the selected single mission. The conditions of the step under way, with
    /// the mission's stepless ones, follow the arena's events and show with their counts; at the
    /// end of each turn a step whose conditions are all reached moves on (the last ends the
    /// mission cleared), and a step whose OnlyFail condition has flagged is asked for again.
    /// </summary>
    public class MissionRunner : MonoBehaviour
    {
        private readonly List<AbstractCondition> _conditions = new List<AbstractCondition>();
        private ArenaMissionInfo _info;
        private IMissionHandler _handler;
        private ActorContainer _actorContainer;
        private TurnController _turnController;
        private MissionStateMessage _message;
        private int _stepIndex;
        private int _retryCount;

        /// <summary>
        /// False from a request for a step, or the mission's end, until the server has set the step.
        /// </summary>
        public bool IsResetDone { get; private set; } = true;

        public void Init(IMissionHandler handler, ArenaEntity arenaEntity, ActorContainer actorContainer, TurnController turnController)
        {
            _info = (ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId];
            _handler = handler;
            _actorContainer = actorContainer;
            _turnController = turnController;
            _message = MissionStateMessage.Instance;
            StartConditions();
            EventSystem.Instance.Register(this);
            StartCoroutine(ShowMission(arenaEntity));
        }

        /// <summary>
        /// Once the arena shows, the mission's banner and then the first step's goal.
        /// </summary>
        private IEnumerator ShowMission(ArenaEntity arenaEntity)
        {
            yield return new Utility.WaitUntil(() => arenaEntity.IsGameStartReady);
            var aiMatch = _info as AIMatchMissionInfo;
            var title = aiMatch == null ? _info.Title.GetValue() : string.Format(_info.Title.GetValue(), aiMatch.EnemyStatusModifier * 100);
            yield return _message.OnSetMessage(_info.Header.GetValue(), title);
            _message.OnSetStepMessage(GetStepDesc(), _conditions, false);
        }

        private LocaleType GetStepDesc()
        {
            return new LocaleType("Mission." + _info.Id + ".Step" + (_stepIndex + 1));
        }

        private void StartConditions()
        {
            foreach (var info in _info.StepInfos[_stepIndex].Conditions)
            {
                _conditions.Add(AbstractCondition.Create(info, _actorContainer));
            }
            foreach (var info in _info.SteplessConditions)
            {
                _conditions.Add(AbstractCondition.Create(info, _actorContainer));
            }
            _conditions.ForEach(EventSystem.Instance.Register);
        }

        private void EndConditions()
        {
            _conditions.ForEach(EventSystem.Instance.Unregister);
            _conditions.Clear();
        }

        [Event(EventAttributeType.OnTurnEndAvailable)]
        public void OnTurnEndAvailable(EventParamType param)
        {
            if (!IsResetDone)
            {
                return;
            }
            foreach (var condition in _conditions)
            {
                condition.TurnEnd(_turnController.Turn);
            }
            if (_conditions.TrueForAll(condition => condition.Type == ConditionType.OnlyFail || condition.Flag))
            {
                _message.OnShowStateMessage(MissionStateMessage.StateType.Next, _retryCount);
                if (_stepIndex + 1 < _info.StepInfos.Count)
                {
                    RequestStep(_stepIndex + 1);
                }
                else
                {
                    EndConditions();
                    IsResetDone = false;
                    _handler.OnRequestEndMission(true);
                }
            }
            else if (_conditions.Exists(condition => condition.Type == ConditionType.OnlyFail && condition.Flag))
            {
                _message.OnShowStateMessage(MissionStateMessage.StateType.Reset, _retryCount++);
                RequestStep(_stepIndex);
            }
        }

        /// <summary>
        /// The player asks to play the step under way again.
        /// </summary>
        public void Retry()
        {
            if (!IsResetDone)
            {
                return;
            }
            _message.OnShowStateMessage(MissionStateMessage.StateType.Retry, _retryCount++);
            RequestStep(_stepIndex);
        }

        private void RequestStep(int stepIndex)
        {
            EndConditions();
            IsResetDone = false;
            _handler.OnRequestReset(stepIndex);
        }

        /// <summary>
        /// The server has set the step: its conditions start over, and a new step shows its goal.
        /// </summary>
        public void OnResetMission(int stepIndex)
        {
            var isReset = stepIndex == _stepIndex;
            if (!isReset)
            {
                _retryCount = 0;
            }
            _stepIndex = stepIndex;
            StartConditions();
            _message.OnSetStepMessage(GetStepDesc(), _conditions, isReset);
            IsResetDone = true;
        }

        private void OnDestroy()
        {
            EndConditions();
            if (_message != null)
            {
                _message.OnClose();
            }
        }
    }
}

/*
 * Shows mission messages on a shared overlay that Instance loads from a bundle on first access and
 * forgets in OnDestroy. OnSetMessage shows a center banner and OnShowStateMessage a step result
 * line. Each of these creates a new WaitForTask, and OnShowOut hides the message after 2.3 seconds
 * and marks the current task ended so its waiter can continue. OnSetStepMessage fills the
 * condition text from a localized format and the conditions' values. Once it has run, the input
 * and turn-end events hide or reshow that text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Mission.Conditions;
using Utility;
using Common.StaticInfo;
using Common.Locale;
using Effect;

namespace UI2.Mission {
	public class MissionStateMessage : MonoBehaviour {

		[SerializeField] private Text _headerTextField;
		[SerializeField] private Text _titleTextField;
		[SerializeField] private Text _conditionTextField;
		[SerializeField] private Text _stateTextField;

		[SerializeField] private GameObject _centerMessage;
		[SerializeField] private GameObject _condition;
		[SerializeField] private GameObject _stateMessage;

		/// <summary>
		/// The one task shared by the banner and the state message. Setting IsEnd releases whoever
		/// waits on it, and each new message replaces it.
		/// </summary>
		private WaitForTask _currentTask = null;
		/// <summary>
		/// Only the banner's hide coroutine is kept, so that a newer banner can stop it and restart
		/// the 2.3-second timer.
		/// </summary>
		private Coroutine _centerShowOut;
        private static MissionStateMessage _instance;

        private void Awake() {
            _condition.SetActive(false);
            _centerMessage.SetActive(false);
            _stateMessage.SetActive(false);
            // Registering lets the event system call the methods tagged with Events.Event below.
            Events.EventSystem.Instance.Register(this);
        }

        /// <summary>
        /// The overlay is created once, and after OnDestroy clears _instance the next access
        /// instantiates a fresh copy from the bundle.
        /// </summary>
        public static MissionStateMessage Instance {
            get {
                if (_instance == null) {
                    var instance = Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionStateMessage"));
                    _instance = instance.GetComponent<MissionStateMessage>();
                }
                return _instance;
            }
        }

		/// <summary>
		/// Ends the previous banner's task and stops its hiding before starting a new one, so an
		/// older waiter is released at once.
		/// </summary>
		public WaitForTask OnSetMessage(string header, string title) {
			if (_currentTask != null) {
				_currentTask.IsEnd = true;
			}
			_centerMessage.SetActive(true);
            // Localized strings carry literal backslash-n pairs, which are turned into real line
            // breaks here.
            _titleTextField.text = title.Replace("\\n", System.Environment.NewLine);
			_headerTextField.text = header.Replace("\\n", System.Environment.NewLine);
			_currentTask = new WaitForTask();
			if (_centerShowOut != null) {
				StopCoroutine(_centerShowOut);
			}
			_centerShowOut = StartCoroutine(OnShowOut(_centerMessage));
			return _currentTask;
		}

        public enum StateType {
            Reset,
            Next,
            Retry
        }

		/// <summary>
		/// For Next with retryCount below 2, the key gains a 1-based retry number and a random
		/// variant from 1 to 3, since the int Random.Range excludes its max. For example,
		/// retryCount 0 can give "UI.MissionInfo.StepSucess1.2". Retry plays no sound.
		/// </summary>
		public void OnShowStateMessage(StateType type, int retryCount) {
			switch (type) {
				case StateType.Reset:
                    Effect.EffectManager.Instance.PlayUISound(
                        StaticInfoManager.Instance.SoundInfo.StepFailSfxPath
                    );
                    _stateTextField.text = Localizing.Instance.GetValue("UI.MissionInfo.StepFail").Replace("\\n", System.Environment.NewLine);
					break;
				case StateType.Next:
                    Effect.EffectManager.Instance.PlayUISound(
                        StaticInfoManager.Instance.SoundInfo.StepClearSfxPath
                    );
                    if (retryCount < 2) {
						_stateTextField.text = Localizing.Instance.GetValue($"UI.MissionInfo.StepSucess{retryCount + 1}.{Random.Range(1, 4)}").Replace("\\n", System.Environment.NewLine);
					} else {
						_stateTextField.text = Localizing.Instance.GetValue("UI.MissionInfo.StepSucess").Replace("\\n", System.Environment.NewLine);
					}
					break;
				case StateType.Retry:
					_stateTextField.text = Localizing.Instance.GetValue("UI.MissionInfo.StepRetry").Replace("\\n", System.Environment.NewLine);
					break;
			}
			_stateMessage.SetActive(true);
			// The task replaced here is ended first, as in OnSetMessage.
			OnHide();
			_currentTask = new WaitForTask();
			// This coroutine is not stored, so a later state message does not cut its 2.3-second
			// timer short.
			StartCoroutine(OnShowOut(_stateMessage));
		}

		private LocaleType _desc;
		private List<object> _currentValueList;
		/// <summary>
		/// Stays false until the first non-reset OnSetStepMessage, and all three event handlers do
		/// nothing before that.
		/// </summary>
		private bool _stepMessageShowed = false;

        /// <summary>
        /// Values are appended in condition order to fill the format's placeholders. For
        /// [KillNEnemys 5, GiveNDamageToTarget id 300] the result is {0}=5, {1}=actor name,
        /// {2}=300. Condition types not listed add nothing, and a reset call keeps the previous
        /// text.
        /// </summary>
        public void OnSetStepMessage(LocaleType desc, List<AbstractCondition> conditions, bool isReset) {
			if (isReset) {
				return;
			}
			_stepMessageShowed = true;
			_condition.SetActive(false);

			List<object> values = new List<object>();
			for (int i = 0; i < conditions.Count; i++) {
				var curCondition = conditions[i];
				if (curCondition is ClearInNTurnOrReset) {
					var turn = (curCondition as ClearInNTurnOrReset).TurnCount;
					values.Add(turn);
                }
                else if (curCondition is ActivateNComboAction) {
					var cnt = (curCondition as ActivateNComboAction).Count;
					values.Add(cnt);
                }
                else if (curCondition is ActivateNSlingAction) {
					var cnt = (curCondition as ActivateNSlingAction).Count;
					values.Add(cnt);
                }
                else if (curCondition is KillNEnemys) {
					var cnt = (curCondition as KillNEnemys).KillCount;
					values.Add(cnt);
                }
                else if (curCondition is GiveNDamage) {
					var damage = (curCondition as GiveNDamage).TargetDamage;
					values.Add(damage);
                }
                else if (curCondition is GiveNDamageToTarget) {
					var cond = curCondition as GiveNDamageToTarget;
					var id = cond.TargetId;
					var damage = cond.TargetDamage;
					values.Add(StaticInfoManager.Instance.ActorInfos[id].CharacterName.GetValue());
					values.Add(damage);
                }
                else if (curCondition is HitNTargetsBySkill) {
					var cond = curCondition as HitNTargetsBySkill;
					var id = cond.SkillId;
					var cnt = cond.HitCount;
					values.Add(StaticInfoManager.Instance.SkillInfos[id].Name.GetValue());
					values.Add(cnt);
                }
            }
			_condition.SetActive(true);
			_conditionTextField.text = string.Format(desc.GetValue(), values.ToArray());
			_desc = desc;
			_currentValueList = values;
		}

        [Events.Event(Events.EventAttributeType.OnInputPress)]
        public void OnInputPress(Events.OnInputPressParam param) {
			if (!_stepMessageShowed) {
				return;
			}
            HideStepMessage();
        }

        [Events.Event(Events.EventAttributeType.OnInputRelease)]
        public void OnInputRelease(Events.OnInputReleaseParam param) {
			if (!_stepMessageShowed) {
				return;
			}
			// A release without a shot brings the text back. After a shot it stays hidden until
			// OnTurnEndAvailable.
			if (!param.IsShot) {
                ShowStepMessage();
            }
            else {
                HideStepMessage();
			}
		}

		[Events.Event(Events.EventAttributeType.OnTurnEndAvailable)]
		public void OnTurnEndAvailable(Events.EventParamType param)
		{
			if (!_stepMessageShowed)
			{
				return;
			}
			ShowStepMessage();
		}

		public void ShowStepMessage() {
            // The null check also covers a destroyed Unity object, which compares equal to null.
            if (_condition == null) {
                return;
            }
            _condition.SetActive(true);
		}

		public void HideStepMessage() {
			if (_condition == null) {
				return;
            }
            _condition.SetActive(false);
		}

        /// <summary>
        /// Destroying the object triggers OnDestroy, which clears the cached instance.
        /// </summary>
        public void OnClose() {
            Destroy(gameObject);
        }
        
		public void OnHide() {
			if (_currentTask != null) {
				_currentTask.IsEnd = true;
			}
		}

        /// <summary>
        /// If something else has already hidden the message, the task is left alone. Otherwise the
        /// message is hidden and whatever task is current at that moment is ended.
        /// </summary>
        private IEnumerator OnShowOut(GameObject message) {
			yield return new WaitForSeconds(2.3f);
			if (!message.activeSelf) {
                yield break;
			}
            message.gameObject.SetActive(false);
			OnHide();
        }

        /// <summary>
        /// Clearing the static reference makes Instance build a new overlay rather than return a
        /// destroyed one.
        /// </summary>
        public void OnDestroy() {
            _instance = null;
        }
    }
}

using Common.StaticInfo;
using DynamicInfo;
using Events;
using Game.Controllers;
using UI2.Mission;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.InGame
{
    /// <summary>
    /// The in-game UI; its buttons act through the arena controller it is given: CountdownFinish,
    /// Emotion (the first emote), ActiveSkill (the summoner's skill), Retry and Surrender. Every
    /// match's result shows in its hidden MissionResult popup.
    /// </summary>
    public class InGameManager : MonoBehaviour
    {
        public void Init(ArenaController arenaController)
        {
            Listen("CountdownFinish", arenaController.SetCountdownFinish);
            Listen("Emotion", () => arenaController.OnEmotionButtonDown(0));
            Listen("ActiveSkill", () => arenaController.OnPressActiveSkill(
                StaticInfoManager.Instance.ActorInfos[MyInfo.Instance.Playerinfo.SummonerId].SummonerSkillId));
            Listen("Retry", arenaController.OnRetryMission);
            Listen("Surrender", arenaController.OnSurrender);
            EventSystem.Instance.Register(this);
        }

        /// <summary>
        /// After a won mission that has a next one, the popup's button plays it; otherwise the button
        /// returns to the lobby.
        /// </summary>
        [Event(EventAttributeType.OnStageResult)]
        public void OnStageResult(OnStageResultParam param)
        {
            var result = transform.Find("MissionResult").GetComponent<MissionResult>();
            result.gameObject.SetActive(true);
            result.ClickAction = () => GameManager.Instance.LoadGameContext(GameContextType.Lobby);
            var isNext = MyInfo.Instance.IsSingleMission && param.IsWin && StaticInfoManager.Instance.MissionInfos.Exist(MyInfo.Instance.SelectedMissionId + 1);
            result.OnSetData(param, isNext, MyInfo.Instance.MatchType);
        }

        private void Listen(string buttonName, UnityAction action)
        {
            transform.Find(buttonName).GetComponent<Button>().onClick.AddListener(action);
        }
    }
}

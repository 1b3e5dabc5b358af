using Common.StaticInfo;
using DynamicInfo;
using Game.Controllers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.InGame
{
    /// <summary>
    /// The in-game UI; its buttons act through the arena controller it is given: CountdownFinish,
    /// Emotion (the first emote), ActiveSkill (the summoner's skill), Retry and Surrender.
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
        }

        private void Listen(string buttonName, UnityAction action)
        {
            transform.Find(buttonName).GetComponent<Button>().onClick.AddListener(action);
        }
    }
}

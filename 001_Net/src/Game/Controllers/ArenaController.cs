/*
 * Handles arena-level server messages and relays this client's touch input to the server for one
 * match. OnArenaInit starts ArenaInitRoutine, which sets up the ArenaEntity, registers this
 * controller as its touch handler, preloads effects and only then sends ArenaReady. The input
 * callbacks (shots, arrow sync, actor change, skills, emotions, surrender) each build a protocol
 * message stamped with MyInfo.Instance.Pid and send it through the shared INetSender. Result,
 * surrender and disconnect messages end the match by raising EventSystem events and running
 * stage-end coroutines on the ArenaEntity, which hosts every coroutine started here.
 */
using Dratavex.Network.Protocol;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Common.Types;
using DynamicInfo;
using Effect;
using Events;
using Input;
using Logger;
using Net;
using Cameras;
using System.Collections;
using UnityEngine;
using Utility;
using Net.Dispatcher;
using StaticInfoManager = Common.StaticInfo.StaticInfoManager;


namespace Game.Controllers
{
    /// <summary>
    /// Takes input callbacks once ArenaInitRoutine registers it with AddTouchHandler; before that
    /// no touch input reaches it.
    /// </summary>
    public class ArenaController : ITouchHandler
    {
        /// <summary>
        /// Outgoing channel shared by every input callback below.
        /// </summary>
        private readonly INetSender _netSender;
        /// <summary>
        /// Arena state owner; also hosts the coroutines this controller starts, since the
        /// controller itself is not a MonoBehaviour.
        /// </summary>
        private readonly ArenaEntity _arenaEntity;

        public ArenaController(INetSender netSender, ArenaEntity arenaEntity)
        {
            _netSender = netSender;
            _arenaEntity = arenaEntity;
        }

        [CheckDispatchMethod]
        public bool CanDispatch(ArenaInfo message)
        {
            return true;
        }

        [BindMessage]
        public void OnTeamInfo(TeamInfo teamInfo)
        {
            // Stores the assigned team so that the later IsOurTeam checks compare against it.
            MyInfo.Instance.Team = teamInfo.Team;
        }

        [BindMessage]
        public void OnArenaInit(ArenaInfo info)
        {
            // Runs as a coroutine because initialization waits on effect preloading and on
            // IsGameStartReady.
            _arenaEntity.StartCoroutine(ArenaInitRoutine(info));
        }

        [BindMessage]
        public void OnWaitingArena(WaitingArena waiting)
        {
            // Only an ErrorCode of 1 sends the client back to the lobby; any other code is ignored
            // here.
            if (waiting.ErrorCode == 1)
            {
                Debug.Log("Waiting Failed");

                //매칭에 실패했으면 다시 로비로 나갑니다
                MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
                GameManager.Instance.LoadGameContext(GameContextType.Lobby);
            }
        }

        [BindMessage]
        public void OnArenaResult(ArenaResult result)
        {
            // A lost connection returns before input is disabled or stage-end runs, so no result
            // screen or arena log comes from this message.
            if (result.ConnectionLost)
            {
                Debug.Log("Enemy lost connection.");
                EventSystem.Instance.SendMessage(EventAttributeType.OnLostConnection, new OnLostConnectionParam());
                return;
            }

            // Input is turned off before the end sequence starts, so no shot or skill can be sent
            // during it.
            _arenaEntity.DisableInput();
            
            TeamType won = result.Won;
            
            EventSystem.Instance.SendMessage(EventAttributeType.OnStageEnd, new OnStageEndParam { WonTeam = won });

            var isWin = MyInfo.Instance.IsOurTeam(won);

            // Sequence runs StageEnd to completion before SendArenaResultToUI starts its delay, so
            // the result screen always follows the stage-end directing.
            _arenaEntity.StartCoroutine(CoroutineSequence.Sequence(_arenaEntity.StageEnd(won), SendArenaResultToUI(result)));
            
            // Tutorial progress only moves forward: with LastClearedTutorialArena 3, clearing
            // mission 5 stores 5, while replaying mission 2 leaves 3.
            if(MyInfo.Instance.IsSingleMission && MyInfo.Instance.LastClearedTutorialArena < MyInfo.Instance.SelectedMissionId)
            {
                MyInfo.Instance.LastClearedTutorialArena = MyInfo.Instance.SelectedMissionId;
                Debug.Log("ArenaMissionStep : " + MyInfo.Instance.LastClearedTutorialArena);
            }
            
            // OnArenaEnd is called before Log, so the logged data includes the end of the match.
            ArenaLogger.OnArenaEnd();
            ArenaLogger.Log();
        }
        
        private IEnumerator SendArenaResultToUI(ArenaResult result)
        {
            // The win flag is computed again here from the winning team in the message.
            var wonTeam = result.Won;

            // The delay comes from static directing data, giving the stage-end effects time before
            // the result UI appears.
            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.UI.ArenaResultDelayTime);
            
            EventSystem.Instance.SendMessage(EventAttributeType.OnStageResult, new OnStageResultParam
            {
                IsWin = MyInfo.Instance.IsOurTeam(wonTeam),
                EloDelta = result.EloDelta,
                AchievedDamageRateCount = result.AchievedDamageRateCount,
                AchievedDamageRateElixir = result.AchievedDamageRateElixir,
                Elixir = result.RewardElixir,
                Gold = result.RewardGold,
                DiscCapsuleId = result.RewardDiscCapsuleId,
                DiscCapsuleCount = result.RewardDiscCapsuleCount,
                EmptyCubeCount = result.EmptyCubeCount
            });
        }

        /// <summary>
        /// Snapping and speech are handed straight to the ArenaEntity without checks.
        /// </summary>
        [BindMessage]
        public void OnSnappingResult(SnappingResult result)
        {
            _arenaEntity.Snapping(result);
        }

        [BindMessage]
        public void OnSpeech(SpeechInfo speechInfo)
        {
            Debug.Log($"Team {speechInfo.Team} Speech : {speechInfo.Speech}");

            _arenaEntity.Speech(speechInfo);
        }

        [BindMessage]
        public void Onsurrender(Surrender surrender)
        {
            // Sends only a local event; input is not disabled here, unlike OnSurrender below.
            Debug.Log("Enemy surrendered!");
            EventSystem.Instance.SendMessage(EventAttributeType.OnEnemySurrender, new EventParamType());
        }

        /// <summary>
        /// The order matters: init and the touch handler come first, effects are preloaded, and
        /// ArenaReady goes out last, once the entity reports IsGameStartReady.
        /// </summary>
        IEnumerator ArenaInitRoutine(ArenaInfo info)
        {
            // RoomId is set before Init, and it is read again for the ArenaReady message at the
            // end of this routine.
            _arenaEntity.RoomId = info.RoomId;
            _arenaEntity.Init(info);
            _arenaEntity.AddTouchHandler(this);
            // The loading bar jumps to a random point between 0.85 and 0.95 while effects preload,
            // then to 1 once they are done.
            AsyncSceneLoader.Instance.Progress = Random.Range(0.85f, 0.95f);
            // Yielding on the nested coroutine blocks this routine until every effect in the arena
            // info is preloaded.
            yield return _arenaEntity.StartCoroutine(EffectPreloader.PreloadRoutine(info));
            AsyncSceneLoader.Instance.Progress = 1;
            AsyncSceneLoader.Instance.DisableLoadingScene = true;

            // Zoom-in is started with an empty completion callback; the routine does not wait for
            // it here.
            CameraManager.Instance.Director.ZoomIn(delegate() {  });
            
            // Black is filled in as "my" side and White as the enemy by default; a missing
            // Summoner gives an id of 0.
            var matchResult = new OnArenaMatchResultParam()
            {
                MyUserInfo = new OnArenaMatchResultParam.TeamInfo(TeamType.Black, info.TeamBlack.NickName, info.TeamBlack.Summoner == null ? 0 : info.TeamBlack.Summoner.Id, info.TeamBlack.ArenaPoint),
                EnemyUserInfo = new OnArenaMatchResultParam.TeamInfo(TeamType.White, info.TeamWhite.NickName, info.TeamWhite.Summoner == null ? 0 : info.TeamWhite.Summoner.Id, info.TeamWhite.ArenaPoint),
                Skip = false,
            };

            // When this client is on White, Swap puts White's info into MyUserInfo so the UI
            // always shows our side first.
            if (!MyInfo.Instance.IsOurTeam(TeamType.Black))
            {
                matchResult.Swap();
            }

            EventSystem.Instance.SendMessage(EventAttributeType.OnArenaMatchResult,
                matchResult);

            // ArenaReady waits for this flag to be set, so the server never starts the match while
            // this client is still loading.
            yield return new Utility.WaitUntil(() => _arenaEntity.IsGameStartReady);
            //gamecenter, googleplaygame, sendbird이니셜라이즈들 끝나서 카메라가 줌인을 끝냈으면(이로직을 타면 사운드와 이미지가 다 로딩된상태) ready를 보내라요
            _netSender.Send(new ArenaReady { Pid = MyInfo.Instance.Pid, RoomId = _arenaEntity.RoomId }, true);
            
            // The arena start is logged only after ArenaReady has been sent.
            ArenaLogger.OnArenaStart();
        }

        public void SetCountdownFinish()
        {
            // Passes the end of the countdown through to the arena entity.
            _arenaEntity.CountDownFinish();
        }

        /// <summary>
        /// Called when the player lets go of a shot; the 3D direction and landing point are
        /// flattened onto the ground plane, with x becoming X and z becoming Y, and height dropped.
        /// </summary>
        public bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position)
        {
            // 샷 후 행동은 ShotResult 로진입한뒤 실행된다.
            // ShotResult 이전에는 Input 과 State 가 정지된 상태이다.
            ShotInfo shotInfo = new ShotInfo
            {
                Direction = new global::Dratavex.Network.Protocol.Vector2
                {
                    X = dir.x, Y = dir.z
                },
                Power = speedRate,
                MonsterSerial = _arenaEntity.CurrentTurnActor.Serial,
                Pid = MyInfo.Instance.Pid,
                ArrivedPosition = new global::Dratavex.Network.Protocol.Vector2{ X = position.x, Y = position.z },
                ShotDuration = _arenaEntity.TurnElapsedTime,
            };
            // Any skills reserved with OnPressActiveSkill travel inside the shot message, so they
            // go out together with the shot.
            shotInfo.SkillIds.AddRange(_arenaEntity.GetReservedSkillId());

            _netSender.Send(shotInfo, true);
            // Always reports the release as handled once the message is sent.
            return true;
        }

        public bool OnShotInputChanged(int monsterSerial, SyncArrowState state, Vector3 worldPosition)
        {
            // The arrow state enum goes out as its integer value, and the aim position uses x and
            // z as on a shot.
            SyncArrow syncArrow = new SyncArrow
            {
                MonsterSerial = monsterSerial,
                Pid = MyInfo.Instance.Pid,
                State = (int)state,
                WorldPosition = new global::Dratavex.Network.Protocol.Vector2
                {
                    X = worldPosition.x,
                    Y = worldPosition.z
                }
            };

            _netSender.Send(syncArrow, true);
            return true;
        }

        public bool OnChangeShotActor(int monsterSerial)
        {
            ChangeShotActor changeShotActor = new ChangeShotActor
            {
                Pid = MyInfo.Instance.Pid,
                MonsterSerial = monsterSerial,
            };

            _netSender.Send(changeShotActor, true);
            return true;
        }

        /// <summary>
        /// Always returns false, so selecting an actor is not handled by this controller.
        /// </summary>
        public bool OnSelectActor(int serial)
        {
            return false;
        }

        public bool OnActiveToggledInstantSkill(int monsterSerial)
        {
            // MonsterSerial 에 해당하는 몬스터가 즉시스킬을 사용한다.
            _netSender.Send(_arenaEntity.CreateActiveInstantSkillInfo(monsterSerial), true);
            return true;
        }

        public void OnMonsterHeaderCreate(GameObject header, int serial)
        {
            _arenaEntity.SetMonsterHeader(header, serial);
        }

        public void OnSummonerDamageUICreate(GameObject summonerDamageUI, bool isMyTeam)
        {
            _arenaEntity.SetSummonerDamageUI(summonerDamageUI, isMyTeam);
        }

        /// <summary>
        /// The checks run in order and each returns quietly. Outside single play only the team
        /// whose turn it is may toggle. In a single mission the current actor must also be ours.
        /// Shots must be allowed, and the mission reset must be done.
        /// </summary>
        public void OnPressActiveSkill(int skillId)
        {
            //싱글 플레이는 두 플레이어가 모두 입력이 가능하다.
            //싱글 플레이가 아닌데, 내팀이 아니면 리턴!
            if (MyInfo.Instance.IsSinglePlay == false && 
                !MyInfo.Instance.IsOurTeam(_arenaEntity.CurrentTurnActor))
            {
                return;
            }

            //튜토리얼케이스
            if (MyInfo.Instance.IsSingleMission && !MyInfo.Instance.IsOurTeam(_arenaEntity.CurrentTurnActor))
            {
                return;
            }
            
            if (_arenaEntity.ShotAllowable == false)
            {
                return;
            }

            if (_arenaEntity.MissionResetDone == false)
            {
                return;
            }
            
            // An unknown skill id that yields null is logged as a warning and ignored.
            var skillInfo = StaticInfoManager.Instance.SkillInfos[skillId];
            if (skillInfo == null)
            {
                Debug.LogWarningFormat("[OnPressActiveSkill] SkillInfo is null. Id : {0}", skillId);
                return;
            }

            // 마나 부족, 스킬 쿨타임 등의 이유로 ToggleOn 실패
            var result = _arenaEntity.ToggleSkill(skillId);
            // Only ActiveOn and ActiveOff change the reserved skill ids; any other result leaves
            // them as they were.
            if (result == ToggleSkillResult.ActiveOn ||
                result == ToggleSkillResult.ActiveOff)
            {
                _arenaEntity.SetReservedActiveSkillId(skillId, result);
            }

            // The event goes out for every toggle result, failures included, so the UI can react
            // to a refused toggle as well.
            EventSystem.Instance.SendMessage(EventAttributeType.OnToggleSkillResult,
                new OnToggleSkillResultParam(skillId, result, _arenaEntity.GetReservedSkillId()));
        }

        public void SetShotTimer(GameObject timer)
        {
            _arenaEntity.SetShotTimer(timer);
        }

        public void OnEmotionButtonDown(int emotionIndex)
        {
            // Emotions can only be sent once all actions on the board have ended.
            if (!_arenaEntity.IsAllActionEnd)
                return;

            var emotionInfo = StaticInfoManager.Instance.EmotionInfos[MyInfo.Instance.Playerinfo.SummonerId];
            // Indexes at or past the summoner's state count are rejected: with 4 states, index 4
            // is logged as an error and nothing is sent.
            if (emotionInfo.States.Count <= emotionIndex)
            {
                Debug.LogError($"EmotionIndex {emotionIndex} State not found, Actor Id : {MyInfo.Instance.Playerinfo.SummonerId}");
                return;
            }

            // The speech is sent to the server and not shown locally here; it appears when the
            // server's SpeechInfo reaches OnSpeech.
            _netSender.Send(new SpeechInfo
            {
                Pid = MyInfo.Instance.Pid,
                Team = MyInfo.Instance.Team,
                Speech = emotionInfo.States[emotionIndex].Id,
            }, true);
        }

        public void OnRetryMission()
        {
            _arenaEntity.OnRetryMission();
        }

        public void OnSurrender()
        {
            // Input is disabled first so no further shot can follow a surrender.
            _arenaEntity.DisableInput();

            // A single mission ends as an uncleared EndSingleArena; any other match sends
            // Surrender, which the opponent receives as Onsurrender.
            if (MyInfo.Instance.IsSingleMission)
            {
                _netSender.Send(new EndSingleArena
                {
                    Pid = MyInfo.Instance.Pid,
                    IsCleared = false
                }, true);
            }
            else
            {
                _netSender.Send(new Surrender
                {
                    Pid = MyInfo.Instance.Pid
                }, true);
            }
        }
    }
}

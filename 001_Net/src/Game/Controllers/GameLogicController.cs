/*
 * Drives the turn cycle of a match from server messages: next-turn changes, shots, arrow sync,
 * actor changes, buffs, HP timeouts and instant skills. The CanDispatch gates hold most of these
 * messages while the ArenaEntity reports IsTurnProcessing or IsChangeTurnProcessing. ShotResult
 * instead defers to CanDoShotResult. OnBeginNextTurn raises IsChangeTurnProcessing, chains the
 * revive, next-turn and optional skip coroutines, and WaitForChangeTurn clears the flag once that
 * chain finishes. OnShot and skipped turns end with OnFinishTurn, which reports FinishTurn to the
 * server. The last next-turn coroutine is kept in _nextTurnCoroutine so that buffs can be applied
 * after it.
 */
using Net.Dispatcher;
using Dratavex.Network.Protocol;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Common.Types;
using DynamicInfo;
using Effect;
using Events;
using Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;
using StaticManager = Common.StaticInfo.StaticInfoManager;

namespace Game.Controllers
{
    /// <summary>
    /// Turn-flow handlers; every coroutine runs on the shared ArenaEntity.
    /// </summary>
    public class GameLogicController
    {
        private readonly ArenaEntity _arenaEntity;
        private INetSender _sender;
        /// <summary>
        /// Chain started by the latest OnBeginNextTurn; it stays null until the first turn change.
        /// </summary>
        private Coroutine    _nextTurnCoroutine;
        public GameLogicController(INetSender sender, ArenaEntity arenaEntity)
        {
            _sender = sender;
            _arenaEntity = arenaEntity;
        }


        [CheckDispatchMethod]
        public bool CanDispatch(SyncArrow message)
        {
            // Arrow sync waits until no turn or turn change is in progress.
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [CheckDispatchMethod]
        public bool CanDispatch(ChangeShotActor message)
        {
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [CheckDispatchMethod]
        public bool CanDispatch(BeginNextTurn message)
        {
            // Shot과 NextTurn 패킷을 받는 경우의 수가 완벽하게 분리되어있지 않아서
            // 이전 NextTurn 을 다 처리후 수행한다
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [CheckDispatchMethod]
        public bool CanDispatch(ShotResult message)
        {
            // 타격 패킷을 두개 받지는 않는다
            return _arenaEntity.CanDoShotResult(message);
        }

        [CheckDispatchMethod]
        public bool CanDispatch(ActiveInstanceSkillResult message)
        {
            // Instant-skill results are likewise held while a turn or turn change is being
            // processed.
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [BindMessage]
        public void OnSyncArrow(SyncArrow syncArrow)
        {
            // Arrow updates that arrive before any actor has its turn are dropped.
            if(_arenaEntity.CurrentTurnActor == null)
            {
                return;
            }

            // A mismatched serial is logged and the shot actor is switched to the one the message
            // names, so the arrow is drawn on that monster.
            if(_arenaEntity.CurrentTurnActor.Serial != syncArrow.MonsterSerial)
            {
                Debug.LogError($"SyncArrow invalid monster serial : {syncArrow.MonsterSerial}, CurrentActor Serial : {_arenaEntity.CurrentTurnActor.Serial}");
                _arenaEntity.ChangeShotActor(syncArrow.MonsterSerial);
            }

            // CurrentTurnActor is read again after the possible switch, before it is used.
            if(_arenaEntity.CurrentTurnActor == null)
            {
                return;
            }

            // The protocol's 2D position maps back to world x and z, with height fixed at 0.
            _arenaEntity.CurrentTurnActor.SyncOthersArrow((SyncArrowState)syncArrow.State, 
                new Vector3(syncArrow.WorldPosition.X, 0, syncArrow.WorldPosition.Y));
        }

        [BindMessage]
        public void OnChangeShotActorResult(ChangeShotActor changeShotActor)
        {
            // Shot 할 몬스터를 다른몬스터로 변경
            _arenaEntity.ChangeShotActor(changeShotActor.MonsterSerial);
        }

        [BindMessage]
        public void OnBeginNextTurn(BeginNextTurn nextTurn)
        {
            // Set first so that the CanDispatch gates hold other turn messages until
            // WaitForChangeTurn clears this flag.
            _arenaEntity.IsChangeTurnProcessing = true;

            TeamType turn = nextTurn.CurrentTurnTeam;

            Logger.ArenaLogger.OnTurnChanged(turn);

            Debug.Log($"CurrentTurn : {turn}, BlackTeam Mp : {nextTurn.BlackTeamMp}, WhiteTeam Mp : {nextTurn.WhiteTeamMp}");

            // MP is applied to the entity only when the new turn is ours, using that team's total.
            if (MyInfo.Instance.IsOurTeam(turn))
            {
                int mp = turn == TeamType.Black ? nextTurn.BlackTeamMp : nextTurn.WhiteTeamMp;
                _arenaEntity.ChangeMp(mp, ChangeMpReason.ChangeTurn);
            }

            // specialItemMp adds up the GetSpecialItem deltas for the team whose turn begins; for
            // example, deltas of 2 and 3 give 5, which is passed to NextTurn.
            var specialItemMp = 0;
            // Each Black delta becomes its own OnChangeMp event, but only when we are Black; each
            // event carries the team's total MP with that delta.
            for (int i = 0; i < nextTurn.BlackTeamMpDelta.Count; i++)
            {
                Debug.Log($"Delta : {nextTurn.BlackTeamMpDelta[i].Delta} Reason : {(ChangeMpReason)nextTurn.BlackTeamMpDelta[i].Reason}");

                if(MyInfo.Instance.IsOurTeam(TeamType.Black))
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeMp, new OnChangeMpParam
                    {
                        Mp = nextTurn.BlackTeamMp,
                        MaxMp = StaticManager.Instance.MpInfo.MaxPoint,
                        Delta = nextTurn.BlackTeamMpDelta[i].Delta,
                        Reason = (ChangeMpReason)nextTurn.BlackTeamMpDelta[i].Reason,
                    });
                }

                if (turn == TeamType.Black && nextTurn.BlackTeamMpDelta[i].Reason == (int)ChangeMpReason.GetSpecialItem)
                {
                    specialItemMp += nextTurn.BlackTeamMpDelta[i].Delta;
                }
            }

            var whiteTeamDeltaLog = string.Empty;
            // White deltas get the same treatment, but they are gathered into one log line joined
            // by "|".
            for (int i = 0; i < nextTurn.WhiteTeamMpDelta.Count; i++)
            {
                whiteTeamDeltaLog += ($"Delta : {nextTurn.WhiteTeamMpDelta[i].Delta} Reason : {(ChangeMpReason)nextTurn.WhiteTeamMpDelta[i].Reason}|");

                if (MyInfo.Instance.IsOurTeam(TeamType.White))
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeMp, new OnChangeMpParam
                    {
                        Mp = nextTurn.WhiteTeamMp,
                        MaxMp = StaticManager.Instance.MpInfo.MaxPoint,
                        Delta = nextTurn.WhiteTeamMpDelta[i].Delta,
                        Reason = (ChangeMpReason)nextTurn.WhiteTeamMpDelta[i].Reason,
                    });
                }

                if (turn == TeamType.White && nextTurn.WhiteTeamMpDelta[i].Reason == (int)ChangeMpReason.GetSpecialItem)
                {
                    specialItemMp += nextTurn.WhiteTeamMpDelta[i].Delta;
                }
            }

            if(!string.IsNullOrEmpty(whiteTeamDeltaLog))
            {
                Debug.Log(whiteTeamDeltaLog);
            }

            // Single missions skip team damage rates. Each turn under the table length sends that
            // turn's rate, and the turn equal to the length sends 0. With 3 rates, turns 0 to 2
            // send their rates, turn 3 sends 0, and turn 4 onward sends nothing.
            if (!MyInfo.Instance.IsSingleMission)
            {
                var teamDamageRates = StaticManager.Instance.DamageInfo.TeamDamageReduceRatesByTurn;
                if (_arenaEntity.TurnCount < teamDamageRates.Count)
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeTeamDamageRate,
                        new OnChangeTeamDamageRate(teamDamageRates[_arenaEntity.TurnCount]));
                }
                //마지막턴까지 다다를 경우
                else if (_arenaEntity.TurnCount == teamDamageRates.Count)
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeTeamDamageRate,
                        new OnChangeTeamDamageRate(0f));
                }
            }


            //몬스터
            //부활이 끝나고
            //드랍 캡슐을 줍는다
            List<int> dropCapsuleGettableMonsterSerials = new List<int>();
            for (int i = 0; i < nextTurn.ReviveRemainTurn.BlackTeam.Count; i++)
            {
                var serialTurn = nextTurn.ReviveRemainTurn.BlackTeam[i];
                dropCapsuleGettableMonsterSerials.Add(serialTurn.Serial);
                EventSystem.Instance.SendMessage(EventAttributeType.OnReviveRemainTurn, new OnReviveRemainTurnParam(serialTurn.Serial, serialTurn.Turn));
            }

            for (int i = 0; i < nextTurn.ReviveRemainTurn.WhiteTeam.Count; i++)
            {
                var serialTurn = nextTurn.ReviveRemainTurn.WhiteTeam[i];
                dropCapsuleGettableMonsterSerials.Add(serialTurn.Serial);
                EventSystem.Instance.SendMessage(EventAttributeType.OnReviveRemainTurn, new OnReviveRemainTurnParam(serialTurn.Serial, serialTurn.Turn));
            }
            // 스킬 쿨타임 정보
            Dictionary<int, int> blackTeamRemainshotDic = new Dictionary<int, int>();
            for (int i = 0; i < nextTurn.ShotRemainTurn.BlackTeam.Count; i++)
            {
                var serialTurn = nextTurn.ShotRemainTurn.BlackTeam[i];
                blackTeamRemainshotDic.Add(serialTurn.Serial, serialTurn.Turn);
            }

            Dictionary<int, int> whiteTeamRemainshotDic = new Dictionary<int, int>();
            for (int i = 0; i < nextTurn.ShotRemainTurn.WhiteTeam.Count; i++)
            {
                var serialTurn = nextTurn.ShotRemainTurn.WhiteTeam[i];
                whiteTeamRemainshotDic.Add(serialTurn.Serial, serialTurn.Turn);
            }

            // The server's binary UTC start time is shifted onto the client clock by
            // ServerUtcDiffSeconds, which RecoveryController sets to client time minus server
            // time; a server start of T with a diff of 2.5 gives T + 2.5 s.
            var turnStartTime = System.DateTime.FromBinary(nextTurn.UtcStartTime) +
                System.TimeSpan.FromSeconds(global::Controllers.FrameController.Instance.ServerUtcDiffSeconds);
            _arenaEntity.ApplyChangeTurn(turn, turnStartTime);

            // Reviving and picking up capsules finish before NextTurn starts, because the steps
            // run in sequence.
            var sequence = new List<IEnumerator>()
            {
                _arenaEntity.ReviveAndPickCapsuledMonsters(turn, dropCapsuleGettableMonsterSerials),
                _arenaEntity.NextTurn(turn, nextTurn.CurrentTurnSerial, nextTurn.NextTurnChangeMpAmount, blackTeamRemainshotDic, whiteTeamRemainshotDic, nextTurn.TurnSkipped, specialItemMp)
            };

            // A skipped turn finishes on its own and sends FinishTurn; a normal turn sends it
            // later, from OnShot.
            if(nextTurn.TurnSkipped)
            {
                sequence.Add(_arenaEntity.SkipTurnProcess(nextTurn.SkipTurnResult));
                sequence.Add(OnFinishTurn());
            }

            _nextTurnCoroutine = _arenaEntity.StartCoroutine(CoroutineSequence.Sequence(sequence));

            // A second coroutine waits on the chain so that the processing flag is cleared only
            // when the whole chain is done.
            _arenaEntity.StartCoroutine(WaitForChangeTurn(_nextTurnCoroutine));
        }

        IEnumerator WaitForChangeTurn(Coroutine coroutine)
        {
            // Yielding a Coroutine in Unity waits until that coroutine has finished.
            yield return coroutine;
            _arenaEntity.IsChangeTurnProcessing = false;
        }

        [BindMessage]
        public void OnAddBuffs(AddBuffInfo info)
        {
            // try to add buffs
            _arenaEntity.StartCoroutine(_arenaEntity.AddBuffs(new List<BuffInfo>(info.ActiveBuffInfos), _nextTurnCoroutine));
        }

        IEnumerator OnFinishTurn()
        {
            // 턴종료 패킷
            _sender.Send(new FinishTurn() { Pid = MyInfo.Instance.Pid, TurnCount = _arenaEntity.TurnCount }, true);
            Debug.Log($"Send FinishTurn : {MyInfo.Instance.Pid}");

            EventSystem.Instance.SendMessage(EventAttributeType.OnFinishTurn, new EventParamType());

            // Yields one frame so this method can serve as a step in a coroutine sequence.
            yield return null;
        }

        [BindMessage]
        public void OnShot(ShotResult info)
        {
            Debug.Log($"OnShotStart : {info.Pid}, size : {info.CalculateSize()}");

            // FinishTurn is sent only after the whole shot coroutine has played.
            _arenaEntity.StartCoroutine(CoroutineSequence.Sequence(_arenaEntity.ShotCoroutine(info), OnFinishTurn()));

            // The OnShot event goes out as soon as the coroutine is started, not after it has
            // finished.
            EventSystem.Instance.SendMessage(EventAttributeType.OnShot, new OnShotParam
            (
                info.MonsterSerial, info.TeamBlackRageMode, info.TeamWhiteRageMode
            ));
        }

        [BindMessage]
        public void OnChangeHp(ChangeHp changeHp)
        {
            // Only timeout HP changes are handled; the first DeltaHps entry gives the timeout
            // damage, and every other reason is ignored.
            if (changeHp.Reason == (int)ChangeHpReason.TimeOut)
            {
                _arenaEntity.TimeOver(changeHp.DeltaHps[0].DeltaHp);
            }
        }

        [BindMessage]
        public void OnActiveInstantSkillResult(ActiveInstanceSkillResult result)
        {
            // A SkillId of 0 is treated as a failed activation and only logged.
            if (result.SkillId == 0)
            {
                Debug.Log("Failed ActiveInstantSkill.");
                return;
            }

            _arenaEntity.ActiveSkill(result.OwnerSerial, result.SkillId, result.SkillSerial, result.Results);
        }
    }
}

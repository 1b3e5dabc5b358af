/*
 * Connects a single-player arena to the server. Shot, aim, actor-change and skill callbacks, plus
 * mission reset and end requests, become protocol messages sent through the INetSender. The
 * server's reset reply is applied back onto the shared ArenaEntity. Registration as the entity's
 * mission and AI handler waits for its OnArenaInit event. Skills used without a target are held
 * back and sent with the next shot.
 */
using Dratavex.Network.Protocol;
using Common.Types;
using DynamicInfo;
using Events;
using Net;
using System.Collections.Generic;
using UnityEngine;
using ArenaInfo = Dratavex.Network.Protocol.ArenaInfo;
using EndSingleArena = Dratavex.Network.Protocol.EndSingleArena;
using ResetSingleArena = Dratavex.Network.Protocol.ResetSingleArena;
using ResetSingleArenaResult = Dratavex.Network.Protocol.ResetSingleArenaResult;
using TeamType = Common.Types.TeamType;
using Vector2 = Dratavex.Network.Protocol.Vector2;

namespace Game.Controllers
{
    public class SingleArenaController : Mission.IMissionHandler, AI.IAIHandler, Input.ITouchHandler
    {
        private readonly ArenaEntity _arenaEntity;
        private INetSender _sender;

        /// <summary>
        /// Filled by OnUseSkill when no target is given. OnShotReleased copies the list into its
        /// ShotInfo and then clears it, so each queued id goes out with exactly one shot.
        /// </summary>
        private List<int> _reservedSkillIds = new List<int>();

        public SingleArenaController(INetSender sender, ArenaEntity arenaEntity)
        {
            _sender = sender;
            _arenaEntity = arenaEntity;

            _arenaEntity.OnArenaInit += OnArenaInit;
        }

        private void OnArenaInit()
        {
            // Runs on every OnArenaInit the entity raises.
            _arenaEntity.AddMissionHandler(this);
            _arenaEntity.AddAIHandler(this);
        }

        /// <summary>
        /// Applies a server reset in a fixed order: removals, additions, sync of alive units, shot
        /// eligibility, the current shot actor, and finally the mission step. Additions come before
        /// the sync, so monsters added in this reply can also be synced by it.
        /// </summary>
        [Net.Dispatcher.BindMessage]
        public void OnResetSingleArenaResult(ResetSingleArenaResult result)
        {
            foreach (var removedSerial in result.RemovedSerials)
            {
                _arenaEntity.RemoveAlive(removedSerial);
            }

            // The added monsters are split by protocol team into the local Black and White keys. A
            // monster with any other team value is not added.
            var addedMonsters = new List<ArenaInfo.Types.Monster>(result.AddedMonsters);
            var teamMonsterMap = new Dictionary<TeamType, List<ArenaInfo.Types.Monster>>
            {
                { TeamType.Black, new List<ArenaInfo.Types.Monster>(addedMonsters.FindAll(mon => mon.Team == Dratavex.Network.Protocol.TeamType.Black)) },
                { TeamType.White, new List<ArenaInfo.Types.Monster>(addedMonsters.FindAll(mon => mon.Team == Dratavex.Network.Protocol.TeamType.White)) }
            };

            foreach (var pair in teamMonsterMap)
            {
                // A team of exactly four monsters gets the indices 1 to 4 in list order; any other
                // size passes 0 for each monster. For example, three Black monsters all get 0,
                // while four White monsters get 1, 2, 3 and 4.
                var isMultiHpTeam = pair.Value.Count == 4;
                for (var i = 0; i < pair.Value.Count; ++i)
                {
                    var mon = pair.Value[i];
                    _arenaEntity.AddMonster(mon, isMultiHpTeam ? i + 1 : 0);
                }
            }

            foreach (var syncInfo in result.SyncInfos)
            {
                _arenaEntity.SyncAlive(syncInfo);
            }

            // Shot eligibility changes only when the reply carries remaining turns. Each team's
            // list becomes a map from serial to turns. If a serial repeats within one team,
            // Dictionary.Add throws.
            if (result.ShotRemainTurn != null)
            {
                var blackTeamRemainTurns = new Dictionary<int, int>();
                for (var i = 0; i < result.ShotRemainTurn.BlackTeam.Count; ++i)
                {
                    var remainTurn = result.ShotRemainTurn.BlackTeam[i];
                    blackTeamRemainTurns.Add(remainTurn.Serial, remainTurn.Turn);
                }

                var whiteTeamRemainTurns = new Dictionary<int, int>();
                for (var i = 0; i < result.ShotRemainTurn.WhiteTeam.Count; ++i)
                {
                    var remainTurn = result.ShotRemainTurn.WhiteTeam[i];
                    whiteTeamRemainTurns.Add(remainTurn.Serial, remainTurn.Turn);
                }

                _arenaEntity.SetShotableMonsters(TeamType.Black, blackTeamRemainTurns, whiteTeamRemainTurns);
            }

            _arenaEntity.ChangeShotActor(result.ShotActorSerial);
            // The mission layer is told last, after all entity changes above have been applied.
            _arenaEntity.OnResetMission(result.StepIndex);
        }

        /// <summary>
        /// Only sends the request. The entity changes when the ResetSingleArenaResult reply reaches
        /// the handler above.
        /// </summary>
        public void OnRequestReset(int stepIndex)
        {
            var req = new ResetSingleArena
            {
                Pid = MyInfo.Instance.Pid,
                StepIndex = stepIndex
            };

            _sender.Send(req, true);
        }

        /// <summary>
        /// Reports the end of the mission with the cleared flag and changes no local state.
        /// </summary>
        public void OnRequestEndMission(bool isCleared)
        {
            var req = new EndSingleArena
            {
                Pid = MyInfo.Instance.Pid,
                IsCleared = isCleared
            };

            _sender.Send(req, true);
        }
        /// <summary>
        /// Sends a shot for the current turn actor. The 3D direction and landing point keep only x
        /// and z, which are mapped to the protocol's X and Y. For example, a direction of (0.6,
        /// 0.2, 0.8) is sent as (0.6, 0.8). The duration is the turn time that has elapsed at
        /// release.
        /// </summary>
        public bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position)
        {
            var shotInfo = new ShotInfo
            {
                Direction = new Vector2
                {
                    X = dir.x,
                    Y = dir.z
                },
                Power = speedRate,
                MonsterSerial = _arenaEntity.CurrentTurnActor.Serial,
                Pid = MyInfo.Instance.Pid,
                ArrivedPosition = new Vector2
                {
                    X = position.x,
                    Y = position.z
                },
                ShotDuration = _arenaEntity.TurnElapsedTime,
            };

            shotInfo.SkillIds.AddRange(_reservedSkillIds);
            _reservedSkillIds.Clear();
                      
            _sender.Send(shotInfo, true);
            return true;
        }

        /// <summary>
        /// Streams the aim state for a monster. The enum is sent as its int value, and the position
        /// is flattened to x and z the same way as a shot.
        /// </summary>
        public bool OnShotInputChanged(int monsterSerial, Common.Types.SyncArrowState state, Vector3 worldPosition)
        {
            var info = new SyncArrow
            {
                MonsterSerial = monsterSerial,
                Pid = MyInfo.Instance.Pid,
                State = (int)state,
                WorldPosition = new Vector2
                {
                    X = worldPosition.x,
                    Y = worldPosition.z
                }
            };

            _sender.Send(info, true);

            return true;
        }

        /// <summary>
        /// The entity is updated first, then the server is told, so the local view does not wait
        /// for a reply.
        /// </summary>
        public bool OnChangeShotActor(int monsterSerial)
        {
            _arenaEntity.OnChangeShotActor(monsterSerial);

            var info = new ChangeShotActor
            {
                Pid = MyInfo.Instance.Pid,
                MonsterSerial = monsterSerial
            };

            _sender.Send(info, true);
            return true;
        }

        /// <summary>
        /// Always returns false and does nothing.
        /// </summary>
        public bool OnSelectActor(int serial)
        {
            return false;
        }

        /// <summary>
        /// Always returns true and sends nothing.
        /// </summary>
        public bool OnActiveToggledInstantSkill(int monsterSerial)
        {
            return true;
        }

        /// <summary>
        /// A target serial of 0 queues the skill for the next shot. Any other serial sends the
        /// entity-built instant-skill message at once. Nothing is sent when the entity returns
        /// null.
        /// </summary>
        public void OnUseSkill(int skillId, int targetSerial)
        {
            if (targetSerial == 0)
            {
                _reservedSkillIds.Add(skillId);
            }
            else
            {
                var info = _arenaEntity.CreateActiveInstantSkillInfo(targetSerial);
                if (info != null)
                {
                    _sender.Send(info, true);
                }
            }
        }
    }
}

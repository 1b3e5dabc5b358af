// Part of the game server stand-in: one match, from the teams of the design data to its result.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Google.Protobuf;
using Vec = System.Numerics.Vector2;
using TeamType = Dratavex.Network.Protocol.TeamType;

namespace Servers
{
    /// <summary>
    /// A match between Black and White; a side with no player is played by the server, which shoots
    /// its current monster at the nearest enemy at full power as soon as its turn begins, unless a
    /// player's client plays it. Every method runs under the server's lock.
    /// </summary>
    public sealed class Room
    {
        public int Id;
        public readonly Dictionary<TeamType, long> Players = new Dictionary<TeamType, long>();
        /// <summary>Sends to the connection of a player.</summary>
        public Action<long, IMessage> Send;
        /// <summary>Runs an action after the given seconds under the server's lock.</summary>
        public Action<double, Action> Schedule;
        /// <summary>The single mission played, whose steps set the board; null in other matches.</summary>
        public ArenaMissionInfo Mission;
        /// <summary>The player whose client plays the side without a player; 0 when the server plays it.</summary>
        public long ComputerPlayedBy;
        /// <summary>The lobby whose players' states the results are credited to.</summary>
        public LobbyServer Lobby;

        private readonly List<Body> _bodies = new List<Body>();
        private readonly HashSet<long> _ready = new HashSet<long>();
        private readonly HashSet<long> _finished = new HashSet<long>();
        private readonly Dictionary<TeamType, int> _mp = new Dictionary<TeamType, int> { { TeamType.Black, 0 }, { TeamType.White, 0 } };
        private readonly Dictionary<TeamType, int> _shooter = new Dictionary<TeamType, int>();
        private BeginNextTurn _turnBegun;
        /// <summary>The buffs of the turn's shot, sent with the next turn.</summary>
        private AddBuffInfo _buffs = new AddBuffInfo();
        private TeamType _turn;
        private int _turnCount;
        private int _skillSerial;
        private int _serialCount;
        /// <summary>The turn's shot has been played, or the turn is skipped: FinishTurn is awaited.</summary>
        private bool _played;
        private bool _ended;

        /// <summary>
        /// Each side has a summoner of the design data (Black the first, White the next) at the back
        /// of its half and every monster of the data in a row ahead of it, at level 1.
        /// </summary>
        public Room(int id)
        {
            Id = id;
            foreach (var team in new[] { TeamType.Black, TeamType.White })
            {
                foreach (var summon in LineUp(team))
                {
                    Add(team, summon);
                }
            }
        }

        private static IEnumerable<SummonInfo> LineUp(TeamType team)
        {
            var infos = StaticInfoManager.Instance.ActorInfos.GetList();
            var summoners = infos.Where(i => i.Type == ActorType.Summoner).ToList();
            var monsters = infos.Where(i => i.Type == ActorType.Monster).ToList();
            var side = team == TeamType.Black ? -1f : 1f;
            yield return Summon(summoners[(int)team % summoners.Count].Id, 0f, 8f * side);
            for (var i = 0; i < monsters.Count; i++)
            {
                yield return Summon(monsters[i].Id, (i - (monsters.Count - 1) / 2f) * 4f * side, 4f * side);
            }
        }

        private static SummonInfo Summon(int id, float x, float y)
        {
            var hp = StaticInfoManager.Instance.ActorTable[new IntegerKeyType(id, 1)].Hp;
            return new SummonInfo { Id = id, Hp = hp, Position = new Common.Logic.Vector2 { X = x, Y = y } };
        }

        private Body Add(TeamType team, SummonInfo summon)
        {
            var info = StaticInfoManager.Instance.ActorInfos[summon.Id];
            var body = new Body
            {
                Serial = ++_serialCount, Team = team, Info = info, Table = StaticInfoManager.Instance.ActorTable[new IntegerKeyType(summon.Id, summon.Level)],
                Position = new Vec(summon.Position.X, summon.Position.Y), Hp = summon.Hp,
                Move = StaticInfoManager.Instance.MoveInfos[Convert.ToInt32(info.MoveInfoId)]
            };
            _bodies.Add(body);
            return body;
        }

        /// <summary>The match as it stands.</summary>
        public ArenaInfo Info()
        {
            var info = new ArenaInfo { RoomId = Id, TeamBlack = new ArenaInfo.Types.TeamContext(), TeamWhite = new ArenaInfo.Types.TeamContext() };
            foreach (var body in _bodies)
            {
                var context = body.Team == TeamType.Black ? info.TeamBlack : info.TeamWhite;
                context.NickName = Players.TryGetValue(body.Team, out var pid) ? "Player" + pid : "Computer";
                var monster = Monster(body);
                if (body.IsSummoner)
                {
                    context.Summoner = monster;
                }
                else
                {
                    context.Monsters.Add(monster);
                }
            }
            return info;
        }

        private static ArenaInfo.Types.Monster Monster(Body body)
        {
            return new ArenaInfo.Types.Monster
            {
                Team = body.Team, Position = ShotSimulation.Point(body.Position), Id = body.Info.Id, MonsterUid = body.Serial,
                Level = body.Table.Level, Hp = body.Hp
            };
        }

        /// <summary>A single mission's board is its first step's.</summary>
        public void Start()
        {
            if (Mission != null)
            {
                _bodies.Clear();
                Place(0);
            }
            SendAll(Info());
        }

        /// <summary>Black's turn, or the first turn of a single mission's data, begins once every player is ready.</summary>
        public void Ready(long pid)
        {
            _ready.Add(pid);
            if (_turnCount == 0 && Players.Values.All(_ready.Contains))
            {
                BeginTurn(FirstTurn);
            }
        }

        private TeamType FirstTurn
        {
            get { return Mission == null ? TeamType.Black : (TeamType)Mission.FirstTurnTeam; }
        }

        /// <summary>
        /// Sets the board for a step of the single mission: each side's summoner takes the place and
        /// hp of the step's data and stays, every monster goes, and the step's monsters come with
        /// new serials; a side that uses the player's own deck takes the usual line-up instead. The
        /// result tells the client what changed, every monster able to shoot and the first turn's
        /// first monster shooting.
        /// </summary>
        private ResetSingleArenaResult Place(int stepIndex)
        {
            var result = new ResetSingleArenaResult { StepIndex = stepIndex, ShotRemainTurn = new BeginNextTurn.Types.RemainTurnInfo() };
            result.RemovedSerials.AddRange(_bodies.Where(b => !b.IsSummoner).Select(b => b.Serial));
            _bodies.RemoveAll(b => !b.IsSummoner);
            _shooter.Clear();
            foreach (var team in new[] { TeamType.Black, TeamType.White })
            {
                var ownDeck = team == TeamType.Black ? Mission.BlackUseOwnDeck : Mission.WhiteUseOwnDeck;
                var summons = ownDeck ? LineUp(team) : Mission.StepInfos[stepIndex].SummonInfos.Where(s => (int)s.Team == (int)team);
                foreach (var summon in summons)
                {
                    var summoner = _bodies.FirstOrDefault(b => b.IsSummoner && b.Team == team);
                    if (summoner != null && StaticInfoManager.Instance.ActorInfos[summon.Id].Type == ActorType.Summoner)
                    {
                        summoner.Position = new Vec(summon.Position.X, summon.Position.Y);
                        summoner.Hp = summon.Hp;
                        result.SyncInfos.Add(new ShotResult.Types.MonsterSyncInfo
                        {
                            Serial = summoner.Serial, Level = summoner.Table.Level, Hp = summoner.Hp, Position = ShotSimulation.Point(summoner.Position)
                        });
                        continue;
                    }
                    var body = Add(team, summon);
                    result.AddedMonsters.Add(Monster(body));
                    if (!body.IsSummoner)
                    {
                        Remain(result.ShotRemainTurn, body).Add(new BeginNextTurn.Types.SerialTurn { Serial = body.Serial });
                    }
                }
            }
            result.ShotActorSerial = Monsters(FirstTurn).Select(b => b.Serial).FirstOrDefault();
            return result;
        }

        /// <summary>The client asks for a step of its single mission: the step's board, then the first turn.</summary>
        public void ResetStep(int stepIndex)
        {
            if (_ended)
            {
                return;
            }
            SendAll(Place(stepIndex));
            BeginTurn(FirstTurn);
        }

        /// <summary>
        /// The single mission ends as the player's client says: its side wins a cleared mission and
        /// gets the reward of the mission's data (an AI match's first-win reward), or loses one given
        /// up; the result is credited in the lobby.
        /// </summary>
        public void EndMission(long pid, bool isCleared)
        {
            if (_ended)
            {
                return;
            }
            _ended = true;
            var side = Players.First(p => p.Value == pid).Key;
            var result = new ArenaResult { Won = isCleared ? side : side == TeamType.Black ? TeamType.White : TeamType.Black };
            var rewardId = Mission is AIMatchMissionInfo aiMatch ? aiMatch.StartRewardId : Mission?.Id ?? 0;
            if (isCleared && StaticInfoManager.Instance.MissionRewardInfos.Exist(rewardId))
            {
                var reward = StaticInfoManager.Instance.MissionRewardInfos[rewardId];
                result.RewardGold = reward.Gold;
                result.RewardElixir = reward.Elixir;
                result.RewardDiscCapsuleId = reward.DiscCapsuleId;
                result.RewardDiscCapsuleCount = reward.DiscCapsuleCount;
                result.EmptyCubeCount = reward.EmptyCube;
            }
            Send(pid, result);
            Lobby.Credit(pid, result, isCleared ? rewardId : 0);
        }

        /// <summary>
        /// Revives the team's monsters whose turns have run out, adds the turn's mp, keeps the
        /// team's shooter or takes its first living monster, and skips the turn of a team with none.
        /// Time running out costs the summoner hp.
        /// </summary>
        private void BeginTurn(TeamType turn)
        {
            _turn = turn;
            _turnCount++;
            _played = false;
            _finished.Clear();
            var mpInfo = StaticInfoManager.Instance.MpInfo;
            _mp[turn] = Math.Min(mpInfo.MaxPoint, _mp[turn] + mpInfo.TurnChange);
            var message = new BeginNextTurn
            {
                CurrentTurnTeam = turn, BlackTeamMp = _mp[TeamType.Black], WhiteTeamMp = _mp[TeamType.White],
                ReviveRemainTurn = new BeginNextTurn.Types.RemainTurnInfo(), ShotRemainTurn = new BeginNextTurn.Types.RemainTurnInfo(),
                UtcStartTime = DateTime.UtcNow.ToBinary(), NextTurnChangeMpAmount = mpInfo.TurnChange
            };
            var delta = new BeginNextTurn.Types.MpDelta { Delta = mpInfo.TurnChange, Reason = (int)ChangeMpReason.ChangeTurn };
            (turn == TeamType.Black ? message.BlackTeamMpDelta : message.WhiteTeamMpDelta).Add(delta);
            foreach (var body in Monsters(turn).Where(b => b.IsDead && --b.ReviveTurn <= 0))
            {
                body.Hp = body.Table.Hp;
                Remain(message.ReviveRemainTurn, body).Add(new BeginNextTurn.Types.SerialTurn { Serial = body.Serial });
            }
            foreach (var body in _bodies.Where(b => !b.IsSummoner && !b.IsDead))
            {
                Remain(message.ShotRemainTurn, body).Add(new BeginNextTurn.Types.SerialTurn { Serial = body.Serial });
            }
            var living = Monsters(turn).Where(b => !b.IsDead).ToList();
            if (!living.Any(b => _shooter.TryGetValue(turn, out var serial) && b.Serial == serial))
            {
                _shooter[turn] = living.Select(b => b.Serial).FirstOrDefault();
            }
            message.CurrentTurnSerial = _shooter[turn];
            message.TurnSkipped = living.Count == 0;
            _turnBegun = message;
            SendAll(message);
            if (_buffs.ActiveBuffInfos.Count > 0)
            {
                SendAll(_buffs);
                _buffs = new AddBuffInfo();
            }
            if (message.TurnSkipped)
            {
                _played = true;
            }
            else if (!Players.ContainsKey(turn) && ComputerPlayedBy == 0)
            {
                var shooter = Body(_shooter[turn]);
                var target = _bodies.Where(b => b.Team != turn && !b.IsDead).OrderBy(b => Vec.Distance(b.Position, shooter.Position)).First();
                Play(0, shooter, target.Position - shooter.Position, 1f, target.Position, new int[0]);
            }
            else
            {
                var turnDamage = StaticInfoManager.Instance.DamageInfo.TurnDamageInfo;
                var turnCount = _turnCount;
                Schedule(turnDamage.TotalTurnSeconds, () => TimeOut(turnCount, turnDamage.PenaltyIntervalSeconds));
            }
        }

        /// <summary>
        /// While the turn goes without a shot, its summoner loses the hit damage of its level table,
        /// and again after each penalty interval.
        /// </summary>
        private void TimeOut(int turnCount, int penaltyIntervalSeconds)
        {
            if (_ended || _played || turnCount != _turnCount)
            {
                return;
            }
            var summoner = _bodies.Single(b => b.Team == _turn && b.IsSummoner);
            summoner.Hp = Math.Max(0, summoner.Hp - summoner.Table.HitDamage);
            var changeHp = new ChangeHp { Team = _turn, Reason = (int)ChangeHpReason.TimeOut };
            changeHp.DeltaHps.Add(new ChangeHp.Types.SerialDeltaHpPair { Serial = summoner.Serial, DeltaHp = -summoner.Table.HitDamage });
            SendAll(changeHp);
            if (summoner.IsDead)
            {
                End(_turn == TeamType.Black ? TeamType.White : TeamType.Black);
                return;
            }
            Schedule(penaltyIntervalSeconds, () => TimeOut(turnCount, penaltyIntervalSeconds));
        }

        /// <summary>The player of the turn shoots one of its team's living monsters, once a turn.</summary>
        public void Shoot(long pid, ShotInfo shot)
        {
            var shooter = Body(shot.MonsterSerial);
            if (_ended || _played || !Plays(pid, _turn)
                || shooter == null || shooter.Team != _turn || shooter.IsSummoner || shooter.IsDead)
            {
                return;
            }
            Play(pid, shooter, new Vec(shot.Direction.X, shot.Direction.Y), shot.Power, new Vec(shot.ArrivedPosition.X, shot.ArrivedPosition.Y), shot.SkillIds);
        }

        /// <summary>The skills sent with the shot that the stand-in plays work on what it struck, in the order sent.</summary>
        private void Play(long pid, Body shooter, Vec direction, float power, Vec arrived, IEnumerable<int> skillIds)
        {
            _played = true;
            _shooter[_turn] = shooter.Serial;
            var result = ShotSimulation.Run(_bodies, shooter, direction, power, arrived);
            _buffs.ActiveBuffInfos.AddRange(ShotSimulation.Buffs(result, _bodies));
            var strikes = result.HitInfos.Select(h => (h.FrameCount, Body(h.TargetSerial))).ToList();
            var stopFrame = result.Positions.Last(p => p.OwnerSerial == shooter.Serial).FrameCount;
            foreach (var id in skillIds.Where(StaticInfoManager.Instance.SkillInfos.Exist))
            {
                var results = SkillSimulation.Run(StaticInfoManager.Instance.SkillInfos[id], _bodies, shooter, strikes, stopFrame);
                if (results == null)
                {
                    continue;
                }
                var serial = ++_skillSerial;
                result.ActiveSkillInfos.Add(new ShotResult.Types.ActiveSkillInfo { Serial = serial, Id = id, Level = 1 });
                result.SkillResults.Add(serial, new SkillResultInfoList { Results = { results } });
            }
            result.Pid = pid;
            SendAll(result);
        }

        /// <summary>
        /// The one playing the turn uses an instant skill of its shooter on a living monster of the
        /// other team; the skill costs no mp here. Anything else is refused to that player with a
        /// result of skill id 0.
        /// </summary>
        public void InstantSkill(long pid, ActiveInstanceSkill skill)
        {
            var owner = Body(skill.OwnerSerial);
            var target = Body(skill.EnemySerial);
            var info = StaticInfoManager.Instance.SkillInfos.Exist(skill.SkillId) ? StaticInfoManager.Instance.SkillInfos[skill.SkillId] : null;
            if (_ended || _played || !Plays(pid, _turn) || owner == null || owner.Team != _turn
                || target == null || target.Team == _turn || target.IsDead || target.IsSummoner || info == null || info.InstantSkillType == InstantSkillType.None)
            {
                Send(pid, new ActiveInstanceSkillResult());
                return;
            }
            var result = new ActiveInstanceSkillResult { OwnerSerial = owner.Serial, SkillId = info.Id, TargetSerial = target.Serial, SkillSerial = ++_skillSerial };
            result.Results.AddRange(SkillSimulation.Run(info, _bodies, owner, new List<(int, Body)> { (0, target) }, 0));
            SendAll(result);
        }

        /// <summary>
        /// Once every player has played the turn out, the turn's side is snapped to the positions
        /// its simulation left, then the match ends if a summoner has fallen, or the other side's
        /// turn begins.
        /// </summary>
        public void FinishTurn(long pid)
        {
            if (_ended || !_played)
            {
                return;
            }
            _finished.Add(pid);
            if (!Players.Values.All(_finished.Contains))
            {
                return;
            }
            var snapping = new SnappingResult { Team = _turn };
            snapping.Positions.AddRange(Monsters(_turn).Where(b => !b.IsDead)
                .Select(b => new SnappingResult.Types.Position { MonsterUid = b.Serial, Position_ = ShotSimulation.Point(b.Position) }));
            SendAll(snapping);
            var fallen = _bodies.FirstOrDefault(b => b.IsSummoner && b.IsDead);
            if (fallen != null)
            {
                End(fallen.Team == TeamType.Black ? TeamType.White : TeamType.Black);
            }
            else
            {
                BeginTurn(_turn == TeamType.Black ? TeamType.White : TeamType.Black);
            }
        }

        /// <summary>The player of the turn picks another living monster of its team to shoot; all hear of it.</summary>
        public void ChangeShotActor(long pid, int serial)
        {
            var monster = Body(serial);
            if (_ended || _played || !Plays(pid, _turn)
                || monster == null || monster.Team != _turn || monster.IsSummoner || monster.IsDead)
            {
                return;
            }
            _shooter[_turn] = serial;
            SendAll(new ChangeShotActor { Pid = pid, MonsterSerial = serial });
        }

        /// <summary>Passes a player's message on to the other player, or to all players.</summary>
        public void Relay(long pid, IMessage message, bool toSender)
        {
            foreach (var player in Players.Values.Where(p => toSender || p != pid))
            {
                Send(player, message);
            }
        }

        /// <summary>The other side wins; its player hears of the surrender first.</summary>
        public void Surrender(long pid)
        {
            if (_ended)
            {
                return;
            }
            Relay(pid, new Surrender { Pid = pid }, false);
            End(Players.First(p => p.Value == pid).Key == TeamType.Black ? TeamType.White : TeamType.Black);
        }

        /// <summary>
        /// Each player gets the win or completion rewards of the design data for the first rating
        /// level, credited in the lobby.
        /// </summary>
        private void End(TeamType won)
        {
            _ended = true;
            var level = StaticInfoManager.Instance.GetMysticOrbLevel(0);
            foreach (var player in Players)
            {
                var reward = player.Key == won
                    ? StaticInfoManager.Instance.GetWinEloMatchRewards(level)
                    : StaticInfoManager.Instance.GetCompleteEloMatchRewards(level);
                var result = new ArenaResult { Won = won, RewardGold = reward.Gold, RewardElixir = reward.Elixir };
                Send(player.Value, result);
                Lobby.Credit(player.Value, result, 0);
            }
        }

        /// <summary>
        /// A reconnected player gets the match as it stands and the turn under way; a turn already
        /// played counts as played out by it.
        /// </summary>
        public void Recover(long pid)
        {
            Send(pid, new TeamInfo { Team = Players.First(p => p.Value == pid).Key });
            Send(pid, Info());
            if (_turnBegun == null || _ended)
            {
                return;
            }
            Send(pid, _turnBegun);
            if (_played)
            {
                FinishTurn(pid);
            }
        }

        /// <summary>The player acts for its own side, and its client for the computer's side it plays.</summary>
        private bool Plays(long pid, TeamType team)
        {
            return Players.TryGetValue(team, out var player) ? player == pid : ComputerPlayedBy == pid;
        }

        private IEnumerable<Body> Monsters(TeamType team)
        {
            return _bodies.Where(b => b.Team == team && !b.IsSummoner);
        }

        private Body Body(int serial)
        {
            return _bodies.FirstOrDefault(b => b.Serial == serial);
        }

        private static Google.Protobuf.Collections.RepeatedField<BeginNextTurn.Types.SerialTurn> Remain(BeginNextTurn.Types.RemainTurnInfo info, Body body)
        {
            return body.Team == TeamType.Black ? info.BlackTeam : info.WhiteTeam;
        }

        private void SendAll(IMessage message)
        {
            foreach (var player in Players.Values)
            {
                Send(player, message);
            }
        }
    }
}

// Part of the game server stand-in: one match, from the teams of the design data to its result.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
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
    /// its current monster at the nearest enemy at full power as soon as its turn begins. Every
    /// method runs under the server's lock.
    /// </summary>
    public sealed class Room
    {
        public int Id;
        public readonly Dictionary<TeamType, long> Players = new Dictionary<TeamType, long>();
        /// <summary>Sends to the connection of a player.</summary>
        public Action<long, IMessage> Send;
        /// <summary>Runs an action after the given seconds under the server's lock.</summary>
        public Action<double, Action> Schedule;

        private readonly List<Body> _bodies = new List<Body>();
        private readonly HashSet<long> _ready = new HashSet<long>();
        private readonly HashSet<long> _finished = new HashSet<long>();
        private readonly Dictionary<TeamType, int> _mp = new Dictionary<TeamType, int> { { TeamType.Black, 0 }, { TeamType.White, 0 } };
        private readonly Dictionary<TeamType, int> _shooter = new Dictionary<TeamType, int>();
        private BeginNextTurn _turnBegun;
        private TeamType _turn;
        private int _turnCount;
        private int _skillSerial;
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
            var infos = StaticInfoManager.Instance.ActorInfos.GetList();
            var summoners = infos.Where(i => i.Type == ActorType.Summoner).ToList();
            var monsters = infos.Where(i => i.Type == ActorType.Monster).ToList();
            foreach (var team in new[] { TeamType.Black, TeamType.White })
            {
                var side = team == TeamType.Black ? -1f : 1f;
                Add(team, summoners[(int)team % summoners.Count], new Vec(0f, 8f * side));
                for (var i = 0; i < monsters.Count; i++)
                {
                    Add(team, monsters[i], new Vec((i - (monsters.Count - 1) / 2f) * 4f * side, 4f * side));
                }
            }
        }

        private void Add(TeamType team, Common.StaticData.Actor.ActorInfo info, Vec position)
        {
            var table = StaticInfoManager.Instance.ActorTable[new IntegerKeyType(info.Id, 1)];
            _bodies.Add(new Body
            {
                Serial = _bodies.Count + 1, Team = team, Info = info, Table = table, Position = position, Hp = table.Hp,
                Move = StaticInfoManager.Instance.MoveInfos[Convert.ToInt32(info.MoveInfoId)]
            });
        }

        /// <summary>The match as it stands.</summary>
        public ArenaInfo Info()
        {
            var info = new ArenaInfo { RoomId = Id, TeamBlack = new ArenaInfo.Types.TeamContext(), TeamWhite = new ArenaInfo.Types.TeamContext() };
            foreach (var body in _bodies)
            {
                var context = body.Team == TeamType.Black ? info.TeamBlack : info.TeamWhite;
                context.NickName = Players.TryGetValue(body.Team, out var pid) ? "Player" + pid : "Computer";
                var monster = new ArenaInfo.Types.Monster
                {
                    Team = body.Team, Position = ShotSimulation.Point(body.Position), Id = body.Info.Id, MonsterUid = body.Serial,
                    Level = body.Table.Level, Hp = body.Hp
                };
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

        public void Start()
        {
            SendAll(Info());
        }

        /// <summary>Black's turn begins once every player is ready.</summary>
        public void Ready(long pid)
        {
            _ready.Add(pid);
            if (_turnCount == 0 && Players.Values.All(_ready.Contains))
            {
                BeginTurn(TeamType.Black);
            }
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
            if (message.TurnSkipped)
            {
                _played = true;
            }
            else if (!Players.ContainsKey(turn))
            {
                var shooter = Body(_shooter[turn]);
                var target = _bodies.Where(b => b.Team != turn && !b.IsDead).OrderBy(b => Vec.Distance(b.Position, shooter.Position)).First();
                Play(0, shooter, target.Position - shooter.Position, 1f, target.Position, new int[0]);
            }
            else
            {
                var turnDamage = StaticInfoManager.Instance.DamageInfo.TurnDamageInfo;
                Schedule(turnDamage.TotalTurnSeconds, () => TimeOut(_turnCount, turnDamage.PenaltyIntervalSeconds));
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
            if (_ended || _played || !Players.TryGetValue(_turn, out var player) || player != pid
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
        /// The player of the turn uses an instant skill of its shooter on a living monster of the
        /// other team; the skill costs no mp here. Anything else is refused to that player with a
        /// result of skill id 0.
        /// </summary>
        public void InstantSkill(long pid, ActiveInstanceSkill skill)
        {
            var owner = Body(skill.OwnerSerial);
            var target = Body(skill.EnemySerial);
            var info = StaticInfoManager.Instance.SkillInfos.Exist(skill.SkillId) ? StaticInfoManager.Instance.SkillInfos[skill.SkillId] : null;
            if (_ended || _played || !Players.TryGetValue(_turn, out var player) || player != pid || owner == null || owner.Team != _turn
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
        /// Once every player has played the turn out, the match ends if a summoner has fallen, or
        /// the other side's turn begins.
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
            if (_ended || _played || !Players.TryGetValue(_turn, out var player) || player != pid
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
        /// level.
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
                Send(player.Value, new ArenaResult { Won = won, RewardGold = reward.Gold, RewardElixir = reward.Elixir });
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

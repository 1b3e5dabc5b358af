// Stands in for the game's game server: TCP frames through the project's own FrameDecoder and
// MessageEncoder, and the session part: authentication, reconnection, one match per request and
// recovery; the matches themselves are Room's. Every answer is computed from what the client sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Net.Buffers;
using Net.Channels;
using Net.Utility;
using TeamType = Dratavex.Network.Protocol.TeamType;

namespace Servers
{
    public sealed class GameServer
    {
        /// <summary>Seconds a player waits for an opponent before the match is given up.</summary>
        private const int OpponentWaitSeconds = 30;

        private static readonly Dictionary<int, MessageParser> Parsers = new MessageDescriptor[]
        {
            WhoAmI.Descriptor, ReconnectInfo.Descriptor, SingleMatch.Descriptor, StartSingleArena.Descriptor,
            QuickMatch.Descriptor, ReservedMatch.Descriptor, RequestArenaInfo.Descriptor, ArenaReady.Descriptor, ShotInfo.Descriptor,
            FinishTurn.Descriptor, SyncArrow.Descriptor, ChangeShotActor.Descriptor, SpeechInfo.Descriptor, Surrender.Descriptor,
            ActiveInstanceSkill.Descriptor, ResetSingleArena.Descriptor, EndSingleArena.Descriptor
        }.ToDictionary(d => StringUtil.GetHashCode(d.FullName), d => d.Parser);

        /// <summary>One connection; Pid is 0 until it authenticates or reconnects.</summary>
        private sealed class Session : AbstractChannelHandler
        {
            public GameServer Server;
            public Socket Socket;
            public long Pid;

            public override void ChannelRead(Channel channel, object msg)
            {
                var frame = (IByteBuffer)msg;
                var hash = frame.ReadInt();
                var body = frame.GetIoBuffer(frame.ReaderIndex, frame.ReadableBytes);
                if (!Parsers.TryGetValue(hash, out var parser))
                {
                    Console.WriteLine("Game: unknown message hash " + hash);
                    return;
                }
                Server.Receive(this, parser.ParseFrom(body.Array, body.Offset, body.Count));
            }

            public void Send(IMessage message)
            {
                var buffer = new ArrayByteBufferAllocator().Buffer();
                new MessageEncoder().Encode(message, buffer);
                var bytes = buffer.GetIoBuffer(buffer.ReaderIndex, buffer.ReadableBytes);
                Console.WriteLine($"Game -> {Pid}: {message.Descriptor.Name} {message}");
                try
                {
                    lock (Socket)
                    {
                        Socket.Send(bytes.Array, bytes.Offset, bytes.Count, SocketFlags.None);
                    }
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    Console.WriteLine($"Game: send to {Pid} failed");
                }
            }
        }

        /// <summary>The lobby that each match's results are credited to.</summary>
        public LobbyServer Lobby;

        private readonly object _lock = new object();
        private readonly List<Session> _sessions = new List<Session>();
        private readonly Dictionary<long, Room> _rooms = new Dictionary<long, Room>();
        /// <summary>Players waiting for an opponent, by the quick match type or the reserved token.</summary>
        private readonly Dictionary<string, Session> _waiting = new Dictionary<string, Session>();
        private TcpListener _listener;
        private int _roomCount;

        /// <summary>Open connections.</summary>
        public int ConnectionCount
        {
            get { lock (_lock) return _sessions.Count; }
        }

        public void Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, Settings.GamePort);
            _listener.Start();
            Console.WriteLine("Game server listening on 127.0.0.1:" + Settings.GamePort);
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_lock)
            {
                _sessions.ForEach(s => s.Socket.Close());
            }
        }

        private async Task AcceptLoop()
        {
            var listener = _listener;
            while (true)
            {
                Socket socket;
                try
                {
                    socket = await listener.AcceptSocketAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var session = new Session { Server = this, Socket = socket };
                lock (_lock)
                {
                    _sessions.Add(session);
                }
                new Thread(() => ReadLoop(session)) { IsBackground = true }.Start();
            }
        }

        private void ReadLoop(Session session)
        {
            var decoder = new FrameDecoder { Next = session };
            session.Prev = decoder;
            session.IsTail = true;
            var received = new byte[8192];
            try
            {
                int count;
                while ((count = session.Socket.Receive(received)) > 0)
                {
                    var buffer = new ArrayByteBufferAllocator().Buffer(count);
                    buffer.WriteBytes(received, 0, count);
                    decoder.ChannelRead(null, buffer);
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
            session.Socket.Close();
            lock (_lock)
            {
                _sessions.Remove(session);
                foreach (var key in _waiting.Where(w => w.Value == session).Select(w => w.Key).ToList())
                {
                    _waiting.Remove(key);
                }
            }
            Console.WriteLine($"Game: {session.Pid} disconnected");
        }

        private void Receive(Session session, IMessage message)
        {
            Console.WriteLine($"Game <- {session.Pid}: {message.Descriptor.Name} {message}");
            lock (_lock)
            {
                switch (message)
                {
                    case WhoAmI m:
                        session.Pid = m.Pid;
                        _rooms.Remove(m.Pid);
                        session.Send(new AuthResponse { Pid = m.Pid, UtcServerTime = DateTime.UtcNow.ToBinary() });
                        break;
                    case ReconnectInfo m:
                        var known = _rooms.ContainsKey(m.Pid);
                        if (known)
                        {
                            session.Pid = m.Pid;
                        }
                        session.Send(new ReconnectResult { Result = known ? ReconnectResultType.Success : ReconnectResultType.NeedAuth });
                        break;
                    case SingleMatch m when m.Pid == session.Pid:
                        Open(session, null, false);
                        break;
                    case StartSingleArena m when m.Pid == session.Pid && StaticInfoManager.Instance.MissionInfos.Exist(m.MissionId):
                        Open(session, StaticInfoManager.Instance.MissionInfos[m.MissionId] as ArenaMissionInfo, true);
                        break;
                    case QuickMatch m when m.Pid == session.Pid && (ArenaMatchType)m.MatchType == ArenaMatchType.Quick:
                        Pair("quick", session, session.Pid);
                        break;
                    case QuickMatch m when m.Pid == session.Pid && ((ArenaMatchType)m.MatchType & ArenaMatchType.Quick) != 0:
                        Open(session, null, (ArenaMatchType)m.MatchType == ArenaMatchType.ArenaAI);
                        break;
                    case ReservedMatch m when m.OidAccount1 == session.Pid || m.OidAccount2 == session.Pid:
                        Pair("reserved " + m.ArenaToken, session, m.OidAccount1);
                        break;
                    case RequestArenaInfo m when _rooms.ContainsKey(m.Pid) && m.Pid == session.Pid:
                        session.Send(new StartRecovery { UtcServerTime = DateTime.UtcNow.ToBinary() });
                        _rooms[m.Pid].Recover(m.Pid);
                        session.Send(new WaitForRecovery());
                        break;
                    case ArenaReady when _rooms.TryGetValue(session.Pid, out var room):
                        room.Ready(session.Pid);
                        break;
                    case ShotInfo m when _rooms.TryGetValue(session.Pid, out var room):
                        room.Shoot(session.Pid, m);
                        break;
                    case ActiveInstanceSkill m when _rooms.TryGetValue(session.Pid, out var room):
                        room.InstantSkill(session.Pid, m);
                        break;
                    case FinishTurn when _rooms.TryGetValue(session.Pid, out var room):
                        room.FinishTurn(session.Pid);
                        break;
                    case ChangeShotActor m when _rooms.TryGetValue(session.Pid, out var room):
                        room.ChangeShotActor(session.Pid, m.MonsterSerial);
                        break;
                    case SyncArrow m when _rooms.TryGetValue(session.Pid, out var room):
                        room.Relay(session.Pid, m, false);
                        break;
                    case SpeechInfo m when _rooms.TryGetValue(session.Pid, out var room):
                        room.Relay(session.Pid, m, true);
                        break;
                    case Surrender when _rooms.TryGetValue(session.Pid, out var room):
                        room.Surrender(session.Pid);
                        break;
                    case ResetSingleArena m when _rooms.TryGetValue(session.Pid, out var room) && room.Mission != null
                        && m.StepIndex >= 0 && m.StepIndex < room.Mission.StepInfos.Count:
                        room.ResetStep(m.StepIndex);
                        break;
                    case EndSingleArena m when _rooms.TryGetValue(session.Pid, out var room):
                        room.EndMission(session.Pid, m.IsCleared);
                        break;
                    default:
                        session.Send(new WaitingArena { ErrorCode = 1 });
                        break;
                }
            }
        }

        /// <summary>
        /// A match of one player against the computer or both sides; the player plays Black. A
        /// single mission sets the board from its data, and in a single mission (an AI match is one
        /// too) the player's client plays the computer's side.
        /// </summary>
        private void Open(Session session, ArenaMissionInfo mission, bool isSingleMission)
        {
            var room = NewRoom();
            room.Players[TeamType.Black] = session.Pid;
            room.Mission = mission;
            room.ComputerPlayedBy = isSingleMission ? session.Pid : 0;
            _rooms[session.Pid] = room;
            session.Send(new TeamInfo { Team = TeamType.Black });
            room.Start();
        }

        private Room NewRoom()
        {
            Room room = null;
            // A room left for a newer one of its player (a new authentication) sends that player nothing more.
            return room = new Room(++_roomCount)
            {
                Lobby = Lobby,
                Send = (pid, message) =>
                {
                    if (_rooms.TryGetValue(pid, out var current) && current == room)
                    {
                        _sessions.LastOrDefault(s => s.Pid == pid)?.Send(message);
                    }
                },
                Schedule = (seconds, action) => Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(t =>
                {
                    lock (_lock)
                    {
                        action();
                    }
                })
            };
        }

        /// <summary>
        /// The first player of a key waits; the second makes the match, the given Black player (the
        /// first for a quick match) playing Black. An opponent that does not come gives the match up.
        /// </summary>
        private void Pair(string key, Session session, long blackPid)
        {
            if (!_waiting.TryGetValue(key, out var other) || other.Pid == session.Pid)
            {
                _waiting[key] = session;
                session.Send(new WaitingArena());
                Task.Delay(TimeSpan.FromSeconds(OpponentWaitSeconds)).ContinueWith(t => GiveUp(key, session));
                return;
            }
            _waiting.Remove(key);
            var black = key == "quick" || other.Pid == blackPid ? other : session;
            var white = black == other ? session : other;
            var room = NewRoom();
            room.Players[TeamType.Black] = black.Pid;
            room.Players[TeamType.White] = white.Pid;
            _rooms[black.Pid] = _rooms[white.Pid] = room;
            black.Send(new TeamInfo { Team = TeamType.Black });
            white.Send(new TeamInfo { Team = TeamType.White });
            room.Start();
        }

        private void GiveUp(string key, Session session)
        {
            lock (_lock)
            {
                if (_waiting.TryGetValue(key, out var waiting) && waiting == session)
                {
                    _waiting.Remove(key);
                    session.Send(new WaitingArena { ErrorCode = 1 });
                }
            }
        }
    }
}

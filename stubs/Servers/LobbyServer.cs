// Stands in for the game's lobby server: the HTTP APIs the client calls, JSON in the shapes of
// Net.WWW.Model, each player's state in memory. It never grants a purchase.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Net.WWW.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Types;

namespace Servers
{
    public sealed class LobbyServer
    {
        private sealed class Player
        {
            public string SessionKey;
            public LoginInfoModel State;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, long> _pidByDevice = new Dictionary<string, long>();
        private readonly Dictionary<long, Player> _players = new Dictionary<long, Player>();
        private readonly List<KeyValuePair<Regex, Func<Player, JObject, DefaultResponseModel>>> _playerApis;
        private readonly Random _random = new Random();

        public LobbyServer()
        {
            _playerApis = new List<KeyValuePair<Regex, Func<Player, JObject, DefaultResponseModel>>>
            {
                Api("/player/(\\d+)", (player, body) => player.State),
                Api("/player/(\\d+)/battery", (player, body) => player.State.Battery),
                Api("/player/(\\d+)/cube/make", (player, body) => MakeCube(player.State, (int)body["level"], (bool)body["jewel"])),
                Api("/player/(\\d+)/cube/open", (player, body) => OpenCube(player.State)),
                Api("/player/(\\d+)/shop/list", (player, body) => ShopList()),
                // No store can verify a receipt here, so every cash purchase is refused.
                Api("/player/(\\d+)/shop/cashBuy", (player, body) => new ShopBuyResponseModel { ErrorCode = LobbyErrors.InvalidRequest }),
            };
        }

        /// <summary>While set, every request is answered as under maintenance.</summary>
        public bool CheckingServer { get; set; }

        /// <summary>Every request received, path and body, for tests to read.</summary>
        public readonly ConcurrentQueue<KeyValuePair<string, JObject>> Requests = new ConcurrentQueue<KeyValuePair<string, JObject>>();

        private static KeyValuePair<Regex, Func<Player, JObject, DefaultResponseModel>> Api(string path, Func<Player, JObject, DefaultResponseModel> answer)
        {
            return new KeyValuePair<Regex, Func<Player, JObject, DefaultResponseModel>>(new Regex("^" + path + "$"), answer);
        }

        public void Start()
        {
            _listener.Prefixes.Add(Settings.LobbyPrefix);
            _listener.Start();
            Console.WriteLine("Lobby listening on " + Settings.LobbyPrefix);
            _listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }

            string body;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                body = reader.ReadToEnd();
            }
            DefaultResponseModel reply;
            lock (_players)
            {
                reply = Answer(context.Request.Url.AbsolutePath, context.Request.Headers["SessionKey"], JObject.Parse(body == "" ? "{}" : body));
            }
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private DefaultResponseModel Answer(string path, string sessionKey, JObject body)
        {
            Console.WriteLine("Lobby " + path);
            Requests.Enqueue(new KeyValuePair<string, JObject>(path, body));
            if (CheckingServer)
            {
                return new DefaultResponseModel { ErrorCode = LobbyErrors.CheckingServer };
            }
            if (path == "/login")
            {
                return Login((string)body["deviceId"]);
            }
            foreach (var api in _playerApis)
            {
                var match = api.Key.Match(path);
                if (match.Success)
                {
                    if (!_players.TryGetValue(long.Parse(match.Groups[1].Value), out var player) || player.SessionKey != sessionKey)
                    {
                        return new DefaultResponseModel { ErrorCode = LobbyErrors.InvalidSession };
                    }
                    return api.Value(player, body);
                }
            }
            return new DefaultResponseModel { ErrorCode = LobbyErrors.InvalidRequest, ErrorText = path };
        }

        /// <summary>A device seen for the first time gets a new player; every login a new session key.</summary>
        private LoginResultModel Login(string deviceId)
        {
            if (deviceId == null)
            {
                return new LoginResultModel { ErrorCode = LobbyErrors.InvalidRequest };
            }
            if (!_pidByDevice.TryGetValue(deviceId, out var pid))
            {
                pid = _players.Count + 1;
                _pidByDevice[deviceId] = pid;
                _players[pid] = new Player { State = NewPlayer(pid) };
            }
            var key = new SessionKey { Key = Guid.NewGuid().ToString("N"), TimeStamp = DateTime.UtcNow };
            _players[pid].SessionKey = key.Key;
            return new LoginResultModel { oidAccount = pid, deviceId = deviceId, sessionKey = key };
        }

        private static LoginInfoModel NewPlayer(long pid)
        {
            return new LoginInfoModel
            {
                PlayerInfo = new PlayerInfoModel
                {
                    Nickname = "Player" + pid,
                    UsingDeck = 1,
                    SummonerId = 1,
                    NumericPlayerInfo = new NumericPlayerInfoModel { Level = 1, Gold = 1000, Elixir = 500, Jewel = 100 }
                },
                Battery = new BatteryModel { count = 5, maxCount = 5, lastReceive = DateTime.UtcNow },
                EmptyCube = new EmptyCubeModel { count = 3, maxCount = 5 },
                Achievement = new AchievementModel(),
                Cubes = new List<CubeModel>(),
                MonsterList = new List<MonsterCapsuleModel>(),
                CompletedMissions = new Dictionary<int, bool>()
            };
        }
    
        /// <summary>
        /// Takes the level's gold and elixir, an empty cube and a battery. What the player lacks
        /// fails with the first shortfall's error, or with payWithJewel costs jewels at the design
        /// data's rates; an empty cube or a battery bought so is not taken from the count.
        /// </summary>
        private MakeCubeResultModel MakeCube(LoginInfoModel state, int level, bool payWithJewel)
        {
            var info = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Find(x => x.Level == level);
            if (info == null)
            {
                return new MakeCubeResultModel { ErrorCode = LobbyErrors.StaticDataNotFound };
            }
            var numerics = StaticInfoManager.Instance.GameLogicInfo.Numerics;
            var player = state.PlayerInfo.NumericPlayerInfo;
            var shortfalls = new List<LobbyErrors>();
            var needJewel = 0;
            if (state.EmptyCube.count == 0)
            {
                shortfalls.Add(LobbyErrors.NotEnoughEmptyCube);
                needJewel += numerics.EmptyCubeJewelCost;
            }
            if (state.Battery.count == 0)
            {
                shortfalls.Add(LobbyErrors.NotEnoughBattery);
                var seconds = (state.Battery.lastReceive.AddSeconds(numerics.BatteryChargeIntervalSecond) - DateTime.UtcNow).TotalSeconds;
                needJewel += Math.Max(1, (int)Math.Ceiling(seconds / Math.Max(1, numerics.BatteryJewelCostUnitSecond))) * numerics.BatteryJewelCostForUnit;
            }
            if (info.Gold > player.Gold)
            {
                shortfalls.Add(LobbyErrors.NotEnoughGold);
                needJewel += (int)Math.Ceiling((info.Gold - player.Gold) * numerics.GoldJewelExchange);
            }
            if (info.Elixir > player.Elixir)
            {
                shortfalls.Add(LobbyErrors.NotEnoughElixir);
                needJewel += (int)Math.Ceiling((info.Elixir - player.Elixir) * numerics.ElixirJewelExchange);
            }
            if (shortfalls.Count > 0 && !payWithJewel)
            {
                return new MakeCubeResultModel { ErrorCode = shortfalls[0] };
            }
            if (needJewel > player.Jewel)
            {
                return new MakeCubeResultModel { ErrorCode = LobbyErrors.NotEnoughJewel };
            }
            player.Jewel -= needJewel;
            player.Gold = Math.Max(0, player.Gold - info.Gold);
            player.Elixir = Math.Max(0, player.Elixir - info.Elixir);
            state.EmptyCube.count = Math.Max(0, state.EmptyCube.count - 1);
            state.Battery.count = Math.Max(0, state.Battery.count - 1);
            state.Cubes.Add(new CubeModel { Grade = info.Grade, Level = info.Level });
            return new MakeCubeResultModel { Result = info.Grade, NumericPlayerInfo = player, EmptyCubeCount = state.EmptyCube.count };
        }

        /// <summary>
        /// Opens the oldest cube: as many capsules as its level of one monster drawn from the
        /// design data's shown monsters of the matching grade (Bronze gives Common, Silver Rare).
        /// </summary>
        private OpenCubeResultModel OpenCube(LoginInfoModel state)
        {
            if (state.Cubes.Count == 0)
            {
                return new OpenCubeResultModel { ErrorCode = LobbyErrors.NoRecord };
            }
            var cube = state.Cubes[0];
            state.Cubes.RemoveAt(0);
            var monsters = StaticInfoManager.Instance.ActorInfos.GetList().FindAll(a => a.Type == ActorType.Monster && !a.IsHide && (int)a.MonsterGrade == (int)cube.Grade - 1);
            var reward = new MonsterCapsuleModel { Id = monsters[_random.Next(monsters.Count)].Id, Level = 1, Count = cube.Level };
            var owned = state.MonsterList.Find(m => m.Id == reward.Id);
            if (owned == null)
            {
                state.MonsterList.Add(new MonsterCapsuleModel { Id = reward.Id, Level = 1, Count = reward.Count });
            }
            else
            {
                owned.Count += reward.Count;
            }
            return new OpenCubeResultModel { Grade = cube.Grade, Level = cube.Level, RewardList = new List<MonsterCapsuleModel> { reward } };
        }

        /// <summary>
        /// The game server credits a player with a match's result: its gold, elixir and arena point
        /// change, and a cleared mission (0 for none) goes in the clear list.
        /// </summary>
        public void Credit(long pid, ArenaResult result, int clearedMissionId)
        {
            lock (_players)
            {
                if (!_players.TryGetValue(pid, out var player))
                {
                    return;
                }
                var state = player.State;
                state.PlayerInfo.NumericPlayerInfo.Gold += result.RewardGold;
                state.PlayerInfo.NumericPlayerInfo.Elixir += result.RewardElixir;
                state.ArenaPoint += result.EloDelta;
                state.BestArenaPoint = Math.Max(state.BestArenaPoint, state.ArenaPoint);
                if (clearedMissionId != 0)
                {
                    state.CompletedMissions[clearedMissionId] = true;
                }
            }
        }

        /// <summary>An entry per product of the design data, its Id the product's.</summary>
        private ShopListResponseModel ShopList()
        {
            var list = StaticInfoManager.Instance.ShopProductInfos.GetList().ConvertAll(p => new ShopListItem { Id = p.Id, ProductId = p.Id });
            return new ShopListResponseModel { List = list, Histories = new List<ShopHistoryItem>() };
        }
    }
}

// Stands in for the game's lobby server: the HTTP APIs the client calls, JSON in the shapes of
// Net.WWW.Model, each player's state in memory. It never grants a purchase.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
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

        public LobbyServer()
        {
            _playerApis = new List<KeyValuePair<Regex, Func<Player, JObject, DefaultResponseModel>>>
            {
                Api("/player/(\\d+)", (player, body) => player.State),
            };
        }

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
                    NumericPlayerInfo = new NumericPlayerInfoModel { Level = 1, Gold = 1000, Elixir = 500 }
                },
                Battery = new BatteryModel { count = 5, maxCount = 5, lastReceive = DateTime.UtcNow },
                EmptyCube = new EmptyCubeModel { count = 3, maxCount = 5 },
                Achievement = new AchievementModel(),
                CompletedMissions = new Dictionary<int, bool>()
            };
        }
    }
}

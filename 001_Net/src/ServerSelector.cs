using System;
using System.Collections.Generic;
using Common.Types;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The lobby's address and the game server for each match type, from Resources/Servers.json.
/// </summary>
public class ServerSelector
{
    private readonly Settings _settings = JsonConvert.DeserializeObject<Settings>(Resources.Load<TextAsset>("Servers").text);

    /// <summary>
    /// Raised with the lobby's host and port and whether it takes https.
    /// </summary>
    public event Action<string, bool> LobbyUrlDiscovered;

    public void GetLobbyServerUrl()
    {
        LobbyUrlDiscovered?.Invoke(_settings.LobbyUrl, _settings.LobbySsl);
    }

    public GameServer GetGameServer(ArenaMatchType matchType)
    {
        return _settings.GameServers[matchType];
    }

    public class GameServer
    {
        public string IPAddress;
        public int Port;
    }

    private class Settings
    {
        public string LobbyUrl;
        public bool LobbySsl;
        public Dictionary<ArenaMatchType, GameServer> GameServers;
    }
}

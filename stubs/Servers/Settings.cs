// Stand-in servers' side of Resources/Servers.json, the settings file the game's ServerSelector reads.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public static class Settings
    {
        private static readonly JObject Json = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Servers.json")));

        /// <summary>The lobby's HttpListener prefix.</summary>
        public static string LobbyPrefix => ((bool)Json["LobbySsl"] ? "https://" : "http://") + Json["LobbyUrl"] + "/";

        /// <summary>The game server's port; every match type names the same one.</summary>
        public static int GamePort => ((JObject)Json["GameServers"]).Properties().Select(p => (int)p.Value["Port"]).Distinct().Single();
    }
}

using System.Collections.Generic;
using Dratavex.Network.Protocol;
using UnityEngine;

namespace Logger
{
    /// <summary>
    /// Notes an arena's start, turn changes and end, and writes them out on Log.
    /// </summary>
    public static class ArenaLogger
    {
        private static readonly List<string> Entries = new List<string>();

        public static void OnArenaStart()
        {
            Entries.Clear();
            Entries.Add("Arena start");
        }

        public static void OnTurnChanged(TeamType team)
        {
            Entries.Add("Turn : " + team);
        }

        public static void OnArenaEnd()
        {
            Entries.Add("Arena end");
        }

        public static void Log()
        {
            Debug.Log(string.Join(", ", Entries));
        }
    }
}

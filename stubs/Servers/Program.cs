// Starts the stand-in lobby and game servers on 127.0.0.1 until Ctrl+C.
using System;
using System.Threading;
using Common.StaticInfo;

namespace Servers
{
    public static class Program
    {
        public static void Main()
        {
            StaticInfoManager.Instance.Init("StaticData/");
            var lobby = new LobbyServer();
            var game = new GameServer { Lobby = lobby };
            lobby.Start();
            game.Start();
            var stopped = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            stopped.Wait();
            game.Stop();
            lobby.Stop();
        }
    }
}

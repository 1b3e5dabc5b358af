// Starts the stand-in lobby and game servers on 127.0.0.1 until Ctrl+C.
using System;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        public static void Main()
        {
            var lobby = new LobbyServer();
            lobby.Start();
            var stopped = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            stopped.Wait();
            lobby.Stop();
        }
    }
}

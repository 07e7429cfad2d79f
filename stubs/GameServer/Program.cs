// Stand-in for the game's servers, run on its own: `dotnet run --project stubs/GameServer` (settings as GameServerHost says).
using System;
using System.Threading;

namespace StubServer
{
    public static class Program
    {
        public static void Main()
        {
            using (GameServerHost host = new GameServerHost())
            {
                host.Start();
                foreach (Account account in host.Accounts)
                    Console.WriteLine("[server] account " + account.Id);
                Console.WriteLine("[server] for the client: UNITY_STUB_WEB=" + host.WebUrl + "   (Ctrl+C stops)");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }
    }
}

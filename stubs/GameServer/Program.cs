// Starts the stand-in game server: dotnet run --project stubs/GameServer [port]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 7770;
            new Server(port).Start();
            Console.WriteLine("Game server (stand-in) listening on ws://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

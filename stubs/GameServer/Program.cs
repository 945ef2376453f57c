// Console entry of the game server stand-in: `dotnet run --project stubs/GameServer [port]`.
using System;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            using var s = new Server().Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
            Console.WriteLine("game server stand-in on " + s.Url + " (Enter to stop)");
            Console.ReadLine();
        }
    }
}

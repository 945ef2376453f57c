// Console entry of the game server stand-in: `dotnet run --project stubs/GameServer [port]`.
using System;
using System.IO;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            // the players are kept between runs in the Host's folder (UNITY_PERSISTENT_PATH, else
            // unity-standin in the local application data), in a file of their own
            string folder = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin");
            Directory.CreateDirectory(folder);
            using var s = new Server().Start(args.Length > 0 ? int.Parse(args[0]) : 5080, Path.Combine(folder, "server-players.json"));
            Console.WriteLine("game server stand-in on " + s.Url + ", players in " + s.Store + " (Enter to stop)");
            Console.ReadLine();
        }
    }
}

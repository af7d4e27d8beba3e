// Starts the plain stand-in of the game's web service:
// dotnet run --project stubs/GameServer -- --port N [--gold G] [--diamond D]
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 8080;
            double gold = 20000, diamond = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--gold") gold = double.Parse(args[i + 1], CultureInfo.InvariantCulture);
                else if (args[i] == "--diamond") diamond = double.Parse(args[i + 1], CultureInfo.InvariantCulture);
            }
            using (StandInServer server = new StandInServer(port, gold, diamond))
            {
                server.Start();
                Console.WriteLine("Stand-in game server at " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}

// Game server stand-in (stands in for the game's server): command line that parses the settings,
// starts the stand-in and runs it until the process is stopped.
using System;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            ServerSettings settings = new ServerSettings();
            // Every option takes one value, so the arguments come in name/value pairs.
            if (args.Length % 2 != 0)
            {
                return Usage("every option needs a value");
            }
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--port":
                        settings.Port = int.Parse(value);
                        break;
                    case "--update-versions":
                        settings.UpdateVersions.AddRange(value.Split('_', StringSplitOptions.RemoveEmptyEntries));
                        break;
                    case "--apk-url":
                        settings.ApkUrl = value;
                        break;
                    case "--video-limit":
                        settings.VideoLimit = int.Parse(value);
                        break;
                    case "--refuse":
                        settings.Refused.Add(value);
                        break;
                    default:
                        return Usage("unknown option " + args[i]);
                }
            }

            using (GameServer server = new GameServer(settings))
            {
                int port = server.Start();
                Console.WriteLine("game server stand-in listening on http://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        private static int Usage(string problem)
        {
            Console.Error.WriteLine(problem);
            Console.Error.WriteLine("usage: GameServer [--port N] [--update-versions A_B] [--apk-url URL] [--video-limit N] [--refuse ID]...");
            return 2;
        }
    }
}

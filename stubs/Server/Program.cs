// Stand-in for the game server and the remote-config server: the command-line start.
// Usage: Server --port <n> --sign-key <key> [--data <dir>] [--state <file>]
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace ServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string signKey = null;
            string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
            string stateFile = null;

            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i];
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (value == null)
                {
                    return Usage("missing value after " + name);
                }

                switch (name)
                {
                    case "--port":
                        if (!int.TryParse(value, out port) || port <= 0 || port > 65535)
                        {
                            return Usage("bad port " + value);
                        }
                        break;
                    case "--sign-key":
                        signKey = value;
                        break;
                    case "--data":
                        dataDir = value;
                        break;
                    case "--state":
                        stateFile = value;
                        break;
                    default:
                        return Usage("unknown argument " + name);
                }
                i++;
            }

            if (port == 0 || string.IsNullOrEmpty(signKey))
            {
                return Usage("--port and --sign-key are required");
            }

            var server = new StandInServer();
            try
            {
                server.Start(port, signKey, dataDir, stateFile);
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is InvalidDataException || e is System.Text.Json.JsonException)
            {
                Console.Error.WriteLine("[server] cannot start: " + e.Message);
                return 1;
            }

            Console.Out.WriteLine("[server] listening on http://127.0.0.1:" + port);
            Console.Out.Flush();

            using (var stopped = new ManualResetEventSlim(false))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, ctx => { ctx.Cancel = true; stopped.Set(); }))
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, ctx => { ctx.Cancel = true; stopped.Set(); }))
            {
                stopped.Wait();
            }

            server.Stop();
            Console.Out.WriteLine("[server] stopped");
            Console.Out.Flush();
            return 0;
        }

        static int Usage(string problem)
        {
            Console.Error.WriteLine("[server] " + problem);
            Console.Error.WriteLine("usage: Server --port <n> --sign-key <key> [--data <dir>] [--state <file>]");
            return 2;
        }
    }
}

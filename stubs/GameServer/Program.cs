// Stand-in for the game's server, as a console program: `GameServer --port <port> [--data <dir>]`
// listens on http://127.0.0.1:<port>/ until stopped (Ctrl+C).
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                    int.TryParse(args[++i], NumberStyles.Integer, CultureInfo.InvariantCulture, out port);
                else if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
            }
            if (port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer --port <port> [--data <data/tables dir>]");
                return 2;
            }
            Server server = new Server(data);
            server.Log = true;
            server.Start(port);
            Console.WriteLine("GameServer: listening on http://127.0.0.1:" + port + "/ (tables: " + (server.Tables.Dir ?? "none") + ")");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}

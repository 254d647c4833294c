// Stand-in for the game's server (the "GateWay" endpoint every API function is posted to): an
// HTTP listener on 127.0.0.1 that answers the form posts the game sends, the "API" field naming
// the function, always with HTTP 200 and a JSON body keyed like the game's APIResult classes.
// Player state is kept in memory; billing and Facebook-bound calls are refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>One request as the game posted it: its fields, array fields ("name[]") in order.</summary>
    public sealed class Request
    {
        public string Function;
        public readonly Dictionary<string, List<string>> Fields = new Dictionary<string, List<string>>(StringComparer.Ordinal);

        public void Add(string name, string value)
        {
            List<string> list;
            if (!Fields.TryGetValue(name, out list))
            {
                list = new List<string>();
                Fields[name] = list;
            }
            list.Add(value);
        }

        public string Get(string name)
        {
            List<string> list;
            return Fields.TryGetValue(name, out list) && list.Count > 0 ? list[0] : null;
        }

        public long Long(string name)
        {
            long v;
            return long.TryParse(Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public int Int(string name)
        {
            return (int)Long(name);
        }

        /// <summary>The values of an array field, sent as "name[]" once per element; empty elements dropped.</summary>
        public List<long> Array(string name)
        {
            List<long> result = new List<long>();
            List<string> list;
            if (Fields.TryGetValue(name + "[]", out list))
            {
                foreach (string s in list)
                {
                    long v;
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                        result.Add(v);
                }
            }
            return result;
        }
    }

    /// <summary>A request and the reply the server gave, kept for tests to read.</summary>
    public sealed class RecordedCall
    {
        public string Function;
        public Dictionary<string, List<string>> Fields;
        public int Result;
        public string Reply;
    }

    public sealed partial class Server : IDisposable
    {
        public const string ClientVersion = "1.013.4";
        public const int OK = 1;
        public const int REFUSED = 2;
        public const int MAINTAIN = 999;

        private readonly object m_Lock = new object();
        private readonly Tables m_Tables;
        private readonly Dictionary<string, Func<Request, Player, JObject>> m_Handlers = new Dictionary<string, Func<Request, Player, JObject>>(StringComparer.Ordinal);
        private readonly Dictionary<string, Player> m_Players = new Dictionary<string, Player>(StringComparer.Ordinal);
        private readonly List<Player> m_PlayerOrder = new List<Player>();
        private readonly List<RecordedCall> m_Calls = new List<RecordedCall>();
        private readonly Random m_Random;
        private HttpListener m_Listener;
        private Thread m_Thread;
        private long m_NextUid = 100000001;
        private int m_NextRecordId = 1;
        private int m_NextMailId = 1;

        /// <summary>The version SyetmeStatus answers; the game accepts only "1.013.4".</summary>
        public string Version { get; set; }

        /// <summary>The asset-bundle version SyetmeStatus hands out.</summary>
        public int AssetVersion { get; set; }

        /// <summary>When set (by a test only), every function answers 999, "server under maintenance".</summary>
        public bool Maintenance { get; set; }

        /// <summary>Added to the real clock, so a test can move the server's day forward.</summary>
        public TimeSpan ClockOffset { get; set; }

        /// <summary>When set, every new account gets the welcome seeding (system mails, a friend, a friend request).</summary>
        public bool SeedNewPlayers { get; set; }

        /// <summary>Print one line per request to the console.</summary>
        public bool Log { get; set; }

        public int Port { get; private set; }

        public Tables Tables { get { return m_Tables; } }

        /// <param name="dataDir">the folder holding the table text files (data/tables); null finds it from the program's folder</param>
        public Server(string dataDir = null, int seed = 1)
        {
            m_Tables = new Tables(dataDir ?? FindDataDir());
            m_Random = new Random(seed);
            Version = ClientVersion;
            AssetVersion = 1;
            SeedNewPlayers = true;
            RegisterHandlers();
            SeedNpcPlayers();
        }

        /// <summary>data/tables of the repository, found by walking up from the program's base directory.</summary>
        public static string FindDataDir()
        {
            foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                DirectoryInfo dir = new DirectoryInfo(start);
                while (dir != null)
                {
                    string candidate = Path.Combine(dir.FullName, "data", "tables");
                    if (Directory.Exists(candidate))
                        return candidate;
                    dir = dir.Parent;
                }
            }
            return null;
        }

        // ------------------------------------------------------------------ listener

        /// <summary>Starts listening on 127.0.0.1:port (port 0: a free port, see Port).</summary>
        public void Start(int port)
        {
            if (port == 0)
                port = FreePort();
            Port = port;
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            m_Listener.Start();
            m_Thread = new Thread(Serve);
            m_Thread.IsBackground = true;
            m_Thread.Name = "GameServer";
            m_Thread.Start();
        }

        /// <summary>A loopback port no one listens on now.</summary>
        public static int FreePort()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>The address the game is pointed at (its API address).</summary>
        public string Url
        {
            get { return "http://127.0.0.1:" + Port.ToString(CultureInfo.InvariantCulture) + "/"; }
        }

        public void Stop()
        {
            HttpListener listener = m_Listener;
            m_Listener = null;
            if (listener != null)
            {
                try { listener.Stop(); } catch (ObjectDisposedException) { }
                listener.Close();
            }
            if (m_Thread != null && m_Thread != Thread.CurrentThread)
                m_Thread.Join(2000);
            m_Thread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Serve()
        {
            HttpListener listener = m_Listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (HttpListenerException) { break; }
                catch (ObjectDisposedException) { break; }
                catch (InvalidOperationException) { break; }
                try
                {
                    Answer(ctx);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: " + e);
                }
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            Request req = new Request();
            AddFields(req, ctx.Request.Url.Query);
            if (ctx.Request.HasEntityBody)
            {
                using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    AddFields(req, sr.ReadToEnd());
            }
            req.Function = req.Get("API") ?? string.Empty;
            string body = Handle(req);
            byte[] bytes = new UTF8Encoding(false).GetBytes(body);
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        private static void AddFields(Request req, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            if (text.StartsWith("?", StringComparison.Ordinal))
                text = text.Substring(1);
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                req.Add(WebUtility.UrlDecode(name), WebUtility.UrlDecode(value));
            }
        }

        // ------------------------------------------------------------------ dispatch

        /// <summary>Answers one request (without HTTP) and returns the reply body.</summary>
        public string Handle(Request req)
        {
            lock (m_Lock)
            {
                JObject reply;
                if (Maintenance)
                {
                    reply = Reply(MAINTAIN);
                }
                else
                {
                    Func<Request, Player, JObject> handler;
                    if (!m_Handlers.TryGetValue(req.Function ?? string.Empty, out handler))
                    {
                        reply = Reply(-1);
                    }
                    else
                    {
                        Player p = null;
                        if (!IsAccountFree(req.Function))
                        {
                            p = FindPlayer(req.Get("uid"));
                            if (p != null)
                                DailyReset(p);
                        }
                        if (p == null && !IsAccountFree(req.Function))
                            reply = Reply(REFUSED);
                        else
                            reply = handler(req, p);
                    }
                }
                if (reply["sys_time"] == null)
                    reply["sys_time"] = Now;
                string body = reply.ToString(Formatting.None);
                int result = reply.Value<int>("result");
                m_Calls.Add(new RecordedCall { Function = req.Function, Fields = req.Fields, Result = result, Reply = body });
                if (Log)
                    Console.WriteLine("GameServer: " + req.Function + " -> " + result);
                return body;
            }
        }

        private static bool IsAccountFree(string function)
        {
            return function == "SyetmeStatus" || function == "CreatePlayer" || function == "Login" || function == "InheritAccount";
        }

        /// <summary>Every request answered so far, oldest first (a copy).</summary>
        public List<RecordedCall> Calls
        {
            get { lock (m_Lock) return new List<RecordedCall>(m_Calls); }
        }

        public Player FindPlayer(string uid)
        {
            lock (m_Lock)
            {
                Player p;
                return uid != null && m_Players.TryGetValue(uid, out p) ? p : null;
            }
        }

        /// <summary>All accounts, the seeded ones first (a copy).</summary>
        public List<Player> Players
        {
            get { lock (m_Lock) return new List<Player>(m_PlayerOrder); }
        }

        /// <summary>Runs an action on the state under the server's lock (for tests that read or set it).</summary>
        public void WithState(Action action)
        {
            lock (m_Lock) action();
        }

        private static JObject Reply(int result)
        {
            JObject o = new JObject();
            o["result"] = result;
            return o;
        }

        private static JObject Ok()
        {
            return Reply(OK);
        }

        private static JObject Refuse()
        {
            return Reply(REFUSED);
        }

        private void On(string function, Func<Request, Player, JObject> handler)
        {
            m_Handlers[function] = handler;
        }

        // ------------------------------------------------------------------ time

        /// <summary>Server time, Unix seconds.</summary>
        public long Now
        {
            get { return DateTimeOffset.UtcNow.Add(ClockOffset).ToUnixTimeSeconds(); }
        }

        private long Today
        {
            get { return FloorDiv(Now, 86400); }
        }

        private static long FloorDiv(long a, long b)
        {
            long q = a / b;
            if ((a % b != 0) && ((a < 0) != (b < 0)))
                q--;
            return q;
        }
    }
}

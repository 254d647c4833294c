// Test harness for the jobs: the server stand-in in this process on a free loopback port, and the built
// player run as a child process with its typed commands on standard input.
//
//   using (GameRun run = new GameRun())
//   {
//       string output = run.Play("wait 3\nclick LoginUI.OnClickGuest\nwait 3\nquit\n");
//       Assert.Contains(..., output);
//       Assert.Contains(run.Server.Calls, c => c.Function == "Login");
//   }
//
// A script line starting with '@' is for the harness, not the player: "@start-server" starts Server on
// Port, "@stop-server" stops it, "@sleep <seconds>" lets that much real time pass (the game's rack sales and
// timers go by the device clock, which frames don't move). Before each, the harness waits until the player has
// finished every command sent so far (so a run with `new GameRun(startServer: false)` can start the server mid-run).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

public sealed class GameRun : IDisposable
{
    private const string SyncCommand = "wait 0";

    /// <summary>The server stand-in, reading the repository's data/tables.</summary>
    public GameServer.Server Server { get; }

    /// <summary>A fresh temp folder for this run's PlayerPrefs; kept across Play calls, deleted on Dispose.</summary>
    public string PrefsDir { get; }

    /// <summary>The loopback port the player is pointed at (chosen up front, so the server may start later).</summary>
    public int Port { get; }

    /// <summary>The address given to the player as --server.</summary>
    public string Url
    {
        get { return "http://127.0.0.1:" + Port + "/"; }
    }

    /// <param name="setup">runs on the server before it starts (e.g. s => s.Maintenance = true)</param>
    /// <param name="startServer">false: the server is not started; the test starts it (Server.Start(Port) or "@start-server")</param>
    public GameRun(Action<GameServer.Server> setup = null, bool startServer = true)
    {
        Server = new GameServer.Server(Metadata("TablesDir"));
        if (setup != null)
            setup(Server);
        Port = GameServer.Server.FreePort();
        if (startServer)
            Server.Start(Port);
        PrefsDir = Path.Combine(Path.GetTempPath(), "gamerun_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(PrefsDir);
    }

    /// <summary>The typed commands that log in with the account stored in the prefs and let the town open.</summary>
    public const string LoginWithStoredAccount = "wait 3\nclick LoginUIEvent.OnClickLoginBtn\nwait 3\n";

    /// <summary>The shop made by WithStoredShop (null in a run made otherwise).</summary>
    public GameServer.Player StoredShop { get; private set; }

    /// <summary>
    /// A run whose server holds a new shop of the given level, its HP full and every tutorial flag set (a level 1
    /// login starts the first tutorial story instead), stored in the player's prefs as the account the login screen
    /// reads (as LoginUIEvent.SetConfigForIDPasswd keeps it).
    /// </summary>
    /// <param name="setup">more state, set on the server after the shop is made</param>
    /// <param name="morePrefs">more stored prefs, as JSON members of the prefs file (e.g. "\"KEY\":[\"i\",\"1\"]")</param>
    public static GameRun WithStoredShop(string shopName, int level, Action<GameServer.Server, GameServer.Player> setup = null, string morePrefs = null)
    {
        GameServer.Player shop = null;
        GameRun run = new GameRun(s =>
        {
            shop = s.CreatePlayer(shopName);
            shop.Lv = level;
            shop.Hp = s.MaxHp(shop);
            shop.TeachFlag = int.MaxValue;
            if (setup != null)
                setup(s, shop);
        });
        run.StoredShop = shop;
        File.WriteAllText(Path.Combine(run.PrefsDir, "PlayerPrefs.json"),
            "{\"PLAYER_ID\":[\"s\",\"" + shop.Uid + "\"],\"PLAYER_PASSWORD\":[\"s\",\"" + shop.Pwd + "\"]"
            + (morePrefs != null ? "," + morePrefs : string.Empty) + "}");
        return run;
    }

    /// <summary>The calls the server answered for one API function, oldest first.</summary>
    public GameServer.RecordedCall[] CallsOf(string function)
    {
        return Server.Calls.Where(c => c.Function == function).ToArray();
    }

    /// <summary>The built player.dll (its folder holds data/).</summary>
    public static string PlayerPath
    {
        get { return Metadata("PlayerPath"); }
    }

    /// <summary>
    /// The content's rows of EntityLibrary.T (data/tables/T.txt), written by the build's table writer and
    /// read back through the game's own binary load, in a table of their own.
    /// </summary>
    public static Peldevio.GenericTable<T> ContentTable<T>() where T : Peldevio.TableEntry, new()
    {
        Peldevio.GenericTable<T> table = new Peldevio.GenericTable<T>();
        if (!table.Load(new MemoryStream(ContentTableBytes(typeof(T).Name)), new T()))
            throw new InvalidDataException(typeof(T).Name + ": the game refused the content's table");
        return table;
    }

    /// <summary>The binary form of data/tables/Name.txt, as the build writes it.</summary>
    public static byte[] ContentTableBytes(string name)
    {
        return TableWriter.ToBinary(name, File.ReadAllLines(Path.Combine(Metadata("TablesDir"), name + ".txt"), Encoding.UTF8), name);
    }

    private static string Metadata(string key)
    {
        foreach (AssemblyMetadataAttribute a in typeof(GameRun).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
        {
            if (a.Key == key)
                return a.Value;
        }
        throw new InvalidOperationException("assembly metadata " + key + " missing (set by tests/Tests.csproj)");
    }

    /// <summary>
    /// Runs the built player with --server Url --prefs PrefsDir, the commands on its standard input, and
    /// returns all it wrote (stdout and stderr). Killed after timeoutSeconds.
    /// </summary>
    public string Play(string commands, int timeoutSeconds = 120)
    {
        string dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
        if (string.IsNullOrEmpty(dotnet))
            dotnet = "dotnet";
        ProcessStartInfo info = new ProcessStartInfo(dotnet);
        info.ArgumentList.Add(PlayerPath);
        info.ArgumentList.Add("--server");
        info.ArgumentList.Add(Url);
        info.ArgumentList.Add("--prefs");
        info.ArgumentList.Add(PrefsDir);
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.UseShellExecute = false;
        info.StandardOutputEncoding = Encoding.UTF8;
        info.StandardErrorEncoding = Encoding.UTF8;

        List<string> lines = new List<string>();
        Stopwatch clock = Stopwatch.StartNew();
        TimeSpan limit = TimeSpan.FromSeconds(timeoutSeconds);
        bool timedOut = false;

        using (Process process = new Process())
        {
            process.StartInfo = info;
            DataReceivedEventHandler collect = (s, e) =>
            {
                if (e.Data != null)
                {
                    lock (lines)
                    {
                        lines.Add(e.Data);
                        Monitor.PulseAll(lines);
                    }
                }
            };
            process.OutputDataReceived += collect;
            process.ErrorDataReceived += collect;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            int syncsSent = 0;
            try
            {
                foreach (string raw in (commands ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("@", StringComparison.Ordinal))
                    {
                        process.StandardInput.WriteLine(SyncCommand);
                        process.StandardInput.Flush();
                        syncsSent++;
                        if (!WaitForEcho(lines, process, syncsSent, clock, limit))
                        {
                            timedOut = !process.HasExited;
                            break;
                        }
                        Directive(line);
                        continue;
                    }
                    if (line == SyncCommand)
                        syncsSent++;
                    process.StandardInput.WriteLine(line);
                }
                process.StandardInput.Close();
            }
            catch (IOException)
            {
                // the player ended before reading all its input
            }

            TimeSpan left = limit - clock.Elapsed;
            if (timedOut || !process.WaitForExit((int)Math.Max(0, left.TotalMilliseconds)))
            {
                timedOut = true;
                try { process.Kill(true); } catch (InvalidOperationException) { }
            }
            process.WaitForExit();
        }

        StringBuilder output = new StringBuilder();
        lock (lines)
        {
            foreach (string l in lines)
                output.Append(l).Append('\n');
        }
        if (timedOut)
            output.Append("[GameRun] player killed after " + timeoutSeconds + " s\n");
        return output.ToString();
    }

    // Waits until the player has echoed the count-th sync command, i.e. finished all before it.
    private static bool WaitForEcho(List<string> lines, Process process, int count, Stopwatch clock, TimeSpan limit)
    {
        string echo = "> " + SyncCommand;
        lock (lines)
        {
            while (lines.Count(l => l == echo) < count)
            {
                if (clock.Elapsed > limit || process.HasExited)
                    return false;
                Monitor.Wait(lines, 100);
            }
        }
        return true;
    }

    private void Directive(string line)
    {
        switch (line)
        {
            case "@start-server":
                Server.Start(Port);
                break;
            case "@stop-server":
                Server.Stop();
                break;
            default:
                if (!line.StartsWith("@sleep ", StringComparison.Ordinal))
                    throw new ArgumentException("unknown harness directive: " + line);
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(line.Substring(7), System.Globalization.CultureInfo.InvariantCulture)));
                break;
        }
    }

    public void Dispose()
    {
        Server.Stop();
        try
        {
            Directory.Delete(PrefsDir, true);
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
    }
}

// The host program: plays the Unity player's part for the game. It lays out the start scene, points the
// game client at the server named on its command line, runs frames at a fixed step and reads the typed
// commands (see Commands.cs) from standard input:
//   player --server http://127.0.0.1:<port>/ [--data <dir>] [--prefs <dir>] [--seed <n>]
// --data is the built content (default: the data folder beside the program), --prefs the folder the
// PlayerPrefs are kept in (default: a folder under the user's temp folder).
// The build also runs it once as `player --write-tables <tables dir> <data out dir>`.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>Seconds of game time a frame lasts.</summary>
    private const float Step = 1f / 30f;

    /// <summary>Frames run after each command, so what it set off settles before the next one.</summary>
    private const int FramesAfterCommand = 5;

    /// <summary>Frames run once the input has ended, unless the game quits first (10 s of game time).</summary>
    private const int FramesAtEnd = 300;

    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--write-tables")
        {
            TableWriter.Write(args[1], args[2]);
            return 0;
        }

        string server = null;
        string data = Path.Combine(AppContext.BaseDirectory, "data");
        string prefs = Path.Combine(Path.GetTempPath(), "player-prefs");
        int seed = -1;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--server": server = args[i + 1]; break;
                case "--data": data = args[i + 1]; break;
                case "--prefs": prefs = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                default: return Usage();
            }
        }
        if (server == null || args.Length % 2 != 0)
            return Usage();

        FrameLoop.Configure(data, Path.Combine(data, "StreamingAssets"), prefs, Path.Combine(data, "Resources"));
        if (seed >= 0)
            FrameLoop.SeedRandom(seed);

        GameObject mainObject;
        GameObject clientObject = StartScene.Build(out mainObject);
        // The game client starts first and sets its fixed addresses; then it is pointed at our server,
        // and only then does Main start (its Start asks the server's status).
        RunFrames(1);
        clientObject.GetComponent<GameClient>().SetAPIAddress(server);
        mainObject.SetActive(true);
        RunFrames(FramesAfterCommand);

        Commands commands = new Commands(RunFrames, Step);
        bool quit = false;
        string line;
        while (!quit && !FrameLoop.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            if (!commands.Run(line))
                quit = true;
            else if (FrameLoop.QuitRequested)
                FrameLoop.Step(Step); // a quit asked for by a touch takes effect at the end of the frame that handles it
            else
                RunFrames(FramesAfterCommand);
        }
        if (!quit)
            RunFrames(FramesAtEnd);
        if (FrameLoop.QuitRequested)
            Console.Out.WriteLine("player: the game quit");
        FrameLoop.Shutdown();
        return 0;
    }

    private static void RunFrames(int count)
    {
        for (int i = 0; i < count && !FrameLoop.QuitRequested; i++)
            FrameLoop.Step(Step);
    }

    private static int Usage()
    {
        Console.Error.WriteLine("usage: player --server http://127.0.0.1:<port>/ [--data <dir>] [--prefs <dir>] [--seed <n>]");
        return 2;
    }
}

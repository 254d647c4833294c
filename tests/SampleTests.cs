// The samples nothing in the game starts (reference jobs.md §R 111, 115): the JSON library's samples, called
// as a caller would, and PathfinderTest put on an object beside a NavNode grid, run by the engine stand-in's
// frames in this process.
using System;
using System.Collections.Generic;
using System.IO;
using RenleRa.Json.Examples;
using UnityEngine;
using Xunit;

public class SampleTests
{
    private static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    // Job 111: the JSON sample logs the list count read back; the BSON sample logs the bytes and the text read back.
    [Fact]
    public void JsonSamplesLogTheirRoundTrips()
    {
        string json = Logged(() => new JNSimpleObjectSample().Sample());
        Assert.Equal("[Log] 4", json.Trim());

        string bson = Logged(() => new JNBsonSample().Sample());
        string[] lines = bson.Trim().Split('\n');
        Assert.Equal(2, lines.Length);
        byte[] data = Convert.FromBase64String(lines[0].Trim().Substring("[Log] ".Length));
        // a BSON document starts with its own length
        Assert.Equal(data.Length, BitConverter.ToInt32(data, 0));
        Assert.Equal("[Log] Simple Object", lines[1].Trim());
    }

    // Job 115: PathfinderTest beside a 4x4 NavNode grid whose column x=1 is blocked but for its last cell:
    // its first Update builds the path data, and ComputePath logs the way round, from (0,0) to (2,0).
    [Fact]
    public void PathfinderTestFindsAndLogsAPath()
    {
        GameObject grid = new GameObject("Grid");
        grid.AddComponent<NavGrid>();
        for (int x = 0; x < 4; x++)
        {
            for (int z = 0; z < 4; z++)
            {
                GameObject cell = new GameObject(x + "." + z);
                cell.transform.parent = grid.transform;
                NavNode node = cell.AddComponent<NavNode>();
                node.X = x;
                node.Z = z;
                node.Root = grid;
                node.Walkable = x != 1 || z == 3;
            }
        }
        GameObject tester = new GameObject("PathfinderTest");
        PathfinderTest test = tester.AddComponent<PathfinderTest>();
        test.BeginX = 0;
        test.BeginZ = 0;
        test.EndX = 2;
        test.EndZ = 0;
        test.ComputePath = true;
        try
        {
            string log = Logged(() => FrameLoop.Step(0.02f));
            List<string> steps = new List<string>();
            foreach (string line in log.Split('\n'))
            {
                if (line.StartsWith("[Log] (", StringComparison.Ordinal))
                    steps.Add(line.Trim().Substring("[Log] ".Length));
            }
            Assert.Equal(new[] { "(0,0)", "(0,1)", "(0,2)", "(0,3)", "(1,3)", "(2,3)", "(2,2)", "(2,1)", "(2,0)" }, steps);
            Assert.False(test.ComputePath);
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(tester);
            UnityEngine.Object.DestroyImmediate(grid);
        }
    }
}

// The start: does Unity's part for the BFServerTest scene. One GameObject carries BFServerTest;
// frames run in real time until its TearDown has run or the time limit passes. The game server's
// address is BFServer.serverURL (BFSERVER_URL).
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Example
{
    public static int Main(string[] args)
    {
        double seconds = args.Length > 0 ? double.Parse(args[0]) : 60;
        bool finished = RunServerTestScene(seconds);
        Console.WriteLine(finished ? "BFServerTest: TearDown has run." : "BFServerTest: stopped at the time limit.");
        return finished ? 0 : 1;
    }

    public static bool RunServerTestScene(double seconds)
    {
        BFServerTest test = new GameObject("BFServerTest").AddComponent<BFServerTest>();
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            double now = clock.Elapsed.TotalSeconds;
            Engine.RunFrame((float)(now - last));
            last = now;
            if (TearDownHasRun(test))
                return true;
            Thread.Sleep(10);
        }
        return false;
    }

    // TearDown is the last step; it has run once every step was dispatched and the run is done.
    static bool TearDownHasRun(BFServerTest test)
    {
        Func<string, object> field = name => typeof(BFServerTest).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(test);
        var steps = (System.Collections.IList)field("testMethods_");
        return steps != null && (bool)field("testAllDone_") && (bool)field("testDone_") && (int)field("testCount_") == steps.Count;
    }
}

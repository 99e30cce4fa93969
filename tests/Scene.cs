using System;
using System.Collections;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part for a test: an empty scene and a fresh PlayerPrefs file for each test,
/// GameObjects made with their fields set before Awake, and frames run on demand.
/// </summary>
public abstract class Scene : IDisposable
{
    protected Scene()
    {
        Engine.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    protected static T Make<T>(Action<T> setup = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.parent = parent;
        go.SetActive(false);
        T component = go.AddComponent<T>();
        if (setup != null) setup(component);
        go.SetActive(true);
        return component;
    }

    protected static GameObject Child(Transform parent, string name = "child")
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    protected static void Frames(int count, float deltaTime = 0.125f)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame(deltaTime);
    }

    /// <summary>Runs frames until the condition holds, for at most ten seconds.</summary>
    protected static bool FramesUntil(Func<bool> condition)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > 10) return false;
            Engine.RunFrame(0.01f);
            System.Threading.Thread.Sleep(5);
        }
        return true;
    }

    protected static Hashtable Json(string json)
    {
        return (Hashtable)MiniJSON.jsonDecode(json.Replace('\'', '"'));
    }

    protected static Unit MakeUnit(int damage, string attribute = "Human", string extra = "")
    {
        return new Unit(Json("{'damage':" + damage + ",'attribute':'" + attribute + "','name':'Fire Imp'" + extra + "}"));
    }

    /// <summary>Starts the stand-in game server on a free port and points BFServer at it.</summary>
    protected static GameServer.Server StartGameServer()
    {
        int port = RecordingServer.FreePort();
        var server = new GameServer.Server(port);
        server.Start();
        BFServer.serverURL = "ws://127.0.0.1:" + port + "/";
        return server;
    }

    /// <summary>Connects BFServerManager's server to the address set.</summary>
    protected static void ConnectManager()
    {
        string error = "pending";
        MonoSingleton<BFServerManager>.instance.GetServer().connect("1.0.0", "ios", false, (e, r) => error = e);
        Xunit.Assert.True(FramesUntil(() => error != "pending"));
        Xunit.Assert.Null(error);
    }

    /// <summary>What Debug wrote while the action ran.</summary>
    protected static string Logged(Action action)
    {
        TextWriter was = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(was); }
        return writer.ToString();
    }
}

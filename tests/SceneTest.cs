using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, with a folder of its own for persistent data and input files.</summary>
public abstract class SceneTest
{
    protected readonly string folder = Directory.CreateTempSubdirectory("test").FullName;

    protected SceneTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(folder, "persistent");
    }

    protected static int Souls { get { return Singletone<DragonSouls>.instance.dragonSouls; } }

    /// <summary>What the action writes to the log.</summary>
    protected static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}

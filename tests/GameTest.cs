using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh with an empty data folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Engine.DataFolder = data;
        Engine.Output = null;
        Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Version = "1.0.0";
        Scenes.Register();
    }

    /// <summary>Starts the game at build index 0, as the host does.</summary>
    protected void Boot() => Engine.LoadSceneNow(Scenes.TitleScene);

    /// <summary>Quits and starts the host again on the same data folder.</summary>
    protected void Restart()
    {
        Engine.Reset();
        Engine.DataFolder = data;
        Scenes.Start();
    }

    protected static string Run(string command) => Commands.Run(command);

    protected static T Find<T>() => Engine.Live<T>().FirstOrDefault();

    protected static GameObject Object(string name) => Engine.Live<GameObject>().FirstOrDefault(g => g.name == name);

    public void Dispose()
    {
        var errors = Engine.Exceptions.ToList();
        Engine.Reset();
        if (Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
        Assert.Empty(errors);
    }
}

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
        UnityEngine.Random.InitState(7);
        BackEnd.BackendUtils.TestClockOffset = TimeSpan.Zero;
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

    /// <summary>From the title (agreeing on a first start) through Continue and the loading scene to
    /// the main scene.</summary>
    protected void ToMain(bool restart = false)
    {
        if (restart)
        {
            Restart();
        }
        else
        {
            Boot();
        }
        Run("wait 10");
        if (TitleSceneScript.instance.m_Popup_Agree != null && TitleSceneScript.instance.m_Popup_Agree.activeSelf)
        {
            Run("press Toggle#0 set_isOn True");
            Run("press Toggle#1 set_isOn True");
            Run("press Title_Sign Agree_Confirm");
        }
        Run("wait 1");
        Run("press TitleSceneScript _Go_Main");
        Run("wait 4");
    }

    /// <summary>Marks every story and tutorial seen and saves them, as for a player past the first
    /// session (their tables must be loaded).</summary>
    protected static void StoriesAndTutorialsSeen()
    {
        StoryDataJson.instance.List_Storys.ForEach(s => s.story_get_value = 1);
        StoryDataJson.instance.Save_Json_Story();
        var t = TutorialDataJson.instance;
        foreach (var list in new[] { t.Tuto_Data_01, t.Tuto_Data_02, t.Tuto_Data_03, t.Tuto_Data_04, t.Tuto_Data_05, t.Tuto_Data_06, t.Tuto_Data_07 })
        {
            list.ForEach(step => step.tutorial_get = 1);
        }
        t.SaveJson();
    }

    protected static string Run(string command) => Commands.Run(command);

    protected static T Find<T>() => Engine.Live<T>().FirstOrDefault();

    protected static GameObject Object(string name) => Engine.Live<GameObject>().FirstOrDefault(g => g.name == name);

    public void Dispose()
    {
        var errors = Engine.Exceptions.ToList();
        Engine.Reset();
        BackEnd.BackendUtils.TestClockOffset = TimeSpan.Zero;
        if (Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
        Assert.Empty(errors);
    }
}

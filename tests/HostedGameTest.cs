using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh with an empty data folder of its own.</summary>
public abstract class HostedGameTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected HostedGameTest()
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
            Agree();
        }
        Run("wait 1");
        Run("press TitleSceneScript _Go_Main");
        Run("wait 4");
    }

    /// <summary>Ticks both terms on the title's agreement popup and confirms.</summary>
    protected static void Agree()
    {
        Run("press Toggle#0 set_isOn True");
        Run("press Toggle#1 set_isOn True");
        Run("press Title_Sign Agree_Confirm");
    }

    /// <summary>Marks every story and tutorial seen and saves them, as for a player past the first
    /// session (their tables must be loaded).</summary>
    protected static void StoriesAndTutorialsSeen()
    {
        StoryDataJson.instance.List_Storys.ForEach(s => s.story_get_value = 1);
        StoryDataJson.instance.Save_Json_Story();
        TutorialsSeen();
    }

    /// <summary>Marks every tutorial seen and saves them.</summary>
    protected static void TutorialsSeen()
    {
        var t = TutorialDataJson.instance;
        foreach (var list in new[] { t.Tuto_Data_01, t.Tuto_Data_02, t.Tuto_Data_03, t.Tuto_Data_04, t.Tuto_Data_05, t.Tuto_Data_06, t.Tuto_Data_07 })
        {
            list.ForEach(step => step.tutorial_get = 1);
        }
        t.SaveJson();
    }

    /// <summary>Runs a host command; a press that finds no active target or no such method fails the test.</summary>
    protected static void Run(string command) => Assert.Equal("", Commands.Run(command));

    /// <summary>Runs the game in 0.1 s steps until the condition holds, failing after the limit.</summary>
    protected static void Until(Func<bool> done, float seconds = 120)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f)
        {
            Run("wait 0.1");
        }
        Assert.True(done());
    }

    /// <summary>The text of the notice popup while it shows, else null.</summary>
    protected static string Notice()
    {
        var popup = UI_Notice.instance.m_UI_Notice;
        return popup != null && popup.activeSelf ? popup.GetComponent<UI_Popup_Notice>().notice.text : null;
    }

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

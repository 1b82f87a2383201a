using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>The scenes of the build, by build index, made in code as Unity would load them.</summary>
public static partial class Scenes
{
    public const string TitleScene = "Scene_00_Title";

    public static void Register()
    {
        Engine.AddScene(TitleScene, Title);
        Engine.AddScene("Scene_99_Loading", Loading);
        Engine.AddScene(MainSceneName, MainScene);
        Engine.AddScene("Scene_02_Dungeon", DungeonScene);
        Engine.AddScene("Scene_90_ServerTest", ServerTestScene);
    }

    /// <summary>Registers the scenes and loads build index 0.</summary>
    public static void Start()
    {
        Register();
        Engine.LoadSceneNow(TitleScene);
    }

    /// <summary>A Text under a parent, showing a line of the screen.</summary>
    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        t.gameObject.SetActive(active);
        return t;
    }

    /// <summary>The loading gate every scene has: two doors that close over the screen; a scene
    /// entered through the loading scene starts with them closed.</summary>
    static LoadingSceneAnim Gate(Transform canvas, bool closed = false)
    {
        var gate = Add<LoadingSceneAnim>("LoadingSceneAnim", canvas);
        gate.LoadingGate_Top = Make("LoadingGate_Top", gate.transform, typeof(Image));
        gate.LoadingGate_Top.transform.localPosition = new Vector3(0, closed ? 320 : 1300, 0);
        gate.LoadingGate_Bottom = Make("LoadingGate_Bottom", gate.transform, typeof(Image));
        gate.LoadingGate_Bottom.transform.localPosition = new Vector3(0, closed ? -320 : -1300, 0);
        gate.Touch_Block = Make("Touch_Block", gate.transform, typeof(Image));
        gate.Touch_Block.SetActive(false);
        return gate;
    }

    /// <summary>The back key's manager and its exit popup.</summary>
    static void ExitPopup(Transform canvas)
    {
        var exit = Add<ExitManager>("ExitManager", canvas);
        exit.prefab_Exit = Prefab("Popup_Exit", typeof(Image), typeof(UI_Popup_Exit));
        Label("ExitText", exit.prefab_Exit.transform, "게임을 종료하시겠습니까?");
        exit.m_Panel_Exit = exit.transform;
    }

    static GameObject MainCamera(Vector3 position)
    {
        var cam = Make("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = position;
        return cam;
    }

    static void Loading()
    {
        MainCamera(new Vector3(0, 0, -10));
        var canvas = Make("Canvas", null).transform;
        Add<LoadingScene>("LoadingScene", canvas);
        Add<CheckScene>("CheckScene", canvas);
        var tips = Add<LoadingTipText>("LoadingTipText", canvas);
        tips.Tips = Label("Tips", tips.transform, "");
        Label("Loading", canvas, "Loading...");
    }
}

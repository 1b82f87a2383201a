using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    public const string MainSceneName = "Scene_01_Main";

    /// <summary>Scene_01_Main: the walk and the battles (MainBattle.cs), the menus GameManager builds
    /// (MainMenus.cs) and the popups (MainPopups.cs).</summary>
    static void MainScene()
    {
        var canvas = Make("Canvas", null).transform;
        Gate(canvas, closed: true);
        var gm = MainBattle(canvas);
        MainMenus(canvas, gm);
        MainPopups(canvas, gm);
    }
}

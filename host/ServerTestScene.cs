using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    /// <summary>
    /// The first commit's server test panels and tester scripts, one object each; no scene of the
    /// game holds them. The panels log in with their fixed test accounts at Start (the last one wins).
    /// </summary>
    static void ServerTestScene()
    {
        if (CharSkillDataJson.instance == null)
        {
            // The managers and tables, as the title scene makes them; TestScript reads the skills.
            Managers();
            Engine.Live<CharSkillDataJson>().Last().CheckJson();
        }
        MainCamera(new Vector3(0, 0, -10));
        var canvas = Make("Canvas", null).transform;
        LoginReport(canvas);

        Add<GameDataTest>("GameDataTest", canvas);
        Add<SocialTest_sync>("SocialTest_sync", canvas);
        Add<SocialTest_async>("SocialTest_async", canvas);
        Add<SocialPost_sync>("SocialPost_sync", canvas);
        Add<SocialPost_async>("SocialPost_async", canvas);

        // The Google sign-in sample writes to the status text of TheBackend_Initialize on its object.
        var google = Make("TheBackend_GoogleSignin", canvas, typeof(TheBackend_Initialize), typeof(TheBackend_GoogleSignin));
        google.GetComponent<TheBackend_Initialize>().statusText = Label("statusText", google.transform, "");

        Add<CheckPermission>("CheckPermission", canvas);
        Add<TestScript>("TestScript", canvas).t = Label("t", canvas, "");

        // Touch effects to preview: each plays once and hides itself (EffectFalse.ActiveFalse).
        var preview = Add<TouchEffectTester>("TouchEffectTester", canvas);
        preview.panel = Make("panel", canvas, typeof(Image));
        preview.effects = Enumerable.Range(0, 3).Select(i => Effect("TouchEffect_" + i, 0.5f)).ToList();
    }

    /// <summary>
    /// GPGSManager.Login (the sample's Play Games login) reports the server login to the title
    /// script, which loads the stage chart and shows Continue; a disabled one takes that report here
    /// without playing the intro.
    /// </summary>
    static void LoginReport(Transform canvas)
    {
        var title = Add<TitleSceneScript>("TitleSceneScript", canvas);
        title.enabled = false;
        title.statusText = Label("statusText", title.transform, "");
        Continue(title, title.transform);
    }
}

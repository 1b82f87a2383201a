using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    /// <summary>Quests, settings, mail, attendance, story and cut-toons, tutorials, notices, rebirth.</summary>
    static void MainPopups(Transform canvas, GameManager gm)
    {
        Fill(Add<UI_Popup_Quest>("UI_Popup_Quest", canvas));
        Fill(Add<UI_RepeatQueset>("UI_RepeatQueset", canvas));
        Fill(Add<UI_Popup_Config>("UI_Popup_Config", canvas));
        Fill(Add<UI_Cutoon>("UI_Cutoon", canvas));
        Fill(Add<UI_Tutorial>("UI_Tutorial", canvas));
        Fill(Add<UI_Popup_GuideTap>("UI_Popup_GuideTap", canvas));
        Fill(Add<UI_Notice>("UI_Notice", canvas));
        Fill(Add<UI_Config_DailyCheck>("UI_Config_DailyCheck", canvas));
        Fill(Add<UI_Event_Special_DailyCheck>("UI_Event_Special_DailyCheck", canvas));
        Fill(Add<UI_Popup_Reset>("UI_Popup_Reset", canvas));
        Fill(Add<TheBackend_Post>("TheBackend_Post", canvas));
        Fill(Add<UI_Popup_Post_Info>("UI_Popup_Post_Info", canvas));
        Fill(Add<UI_Popup_StoryBook>("UI_Popup_StoryBook", canvas));
    }
}

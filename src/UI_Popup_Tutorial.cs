/*
 * Shows a multi-page tutorial popup whose text comes from one of seven tutorial data lists, chosen
 * by id. Initialize_Tutorial fills the page texts, and Next moves through the pages. On some pages
 * Next opens a guide tab. After the last page, EndTutorial marks the matching data entries as
 * seen, logs an analytics event, saves the data and hides the popup. Time.timeScale is set back to
 * 1 there, to undo the pause applied when the popup is opened.
 */
using DG.Tweening;
using LitJson;
using Firebase.Analytics;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class UI_Popup_Tutorial : MonoBehaviour
{
    public int id = 0;
    /// <summary>
    /// Index into Tutorial_Content of the page now shown. Initialize_Tutorial resets it to 0 and
    /// only Next advances it.
    /// </summary>
    private int page = 0;
    public List<GameObject> Tutorial_Content;
    /// <summary>
    /// Text slot i receives the tutorial_text of entry i in the data list picked by id.
    /// </summary>
    public List<Text> content;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Initialize_Tutorial()
    {
        page = 0;

        // The chosen data list needs at least content.Count entries, or the indexer throws. An id
        // outside 0–6 leaves the texts as they were.
        switch (id)
        {
            case 0:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = TutorialDataJson.instance.Tuto_Data_01[i].tutorial_text;
                }
                break;
            case 1:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = TutorialDataJson.instance.Tuto_Data_02[i].tutorial_text;
                }
                break;
            case 2:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = TutorialDataJson.instance.Tuto_Data_03[i].tutorial_text;
                }
                break;
            case 3:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = TutorialDataJson.instance.Tuto_Data_04[i].tutorial_text;
                }
                break;
            case 4:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = TutorialDataJson.instance.Tuto_Data_05[i].tutorial_text;
                }
                break;
            case 5:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = TutorialDataJson.instance.Tuto_Data_06[i].tutorial_text;
                }
                break;
            case 6:
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].text = TutorialDataJson.instance.Tuto_Data_07[i].tutorial_text;
                }
                break;
        }       
    }

    public void Next()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Pages run from 0 to Count - 1. With 4 pages, presses on pages 0, 1 and 2 advance, and a
        // press on page 3 ends the tutorial.
        if (page < Tutorial_Content.Count - 1)
        {
            page++;
            // Every page is hidden first, so only the page enabled at the end of this branch stays
            // visible.
            for (int i = 0; i < Tutorial_Content.Count; i++)
            {
                Tutorial_Content[i].SetActive(false);
            }

            // The check runs after page has been incremented, so it matches the page being opened.
            // For example, id 2 opens its guide tab when moving from page 1 to page 2. Ids 3, 4
            // and 5 have no case here because they open their guide tab in EndTutorial.
            switch(id)
            {
                case 0:
                    if (page == 3)
                    {
                        UI_Popup_GuideTap.instance.Open_GuideTap(0);
                    }
                    break;
                case 1:
                    if (page == 3)
                    {
                        UI_Popup_GuideTap.instance.Open_GuideTap(1);
                    }
                    break;
                case 2:
                    if (page == 2)
                    {
                        UI_Popup_GuideTap.instance.Open_GuideTap(2);
                    }
                    break;
                case 6:
                    if (page == 1)
                    {
                        UI_Popup_GuideTap.instance.Open_GuideTap(6);
                    }
                    break;
            }
            Tutorial_Content[page].SetActive(true);
        }
        else
        {
            EndTutorial();
        }
    }

    private void EndTutorial()
    {
        // Undoes the Time.timeScale = 0 that UI_Tutorial.Open_Tutorial sets when showing this
        // popup. Without it the game would stay paused.
        Time.timeScale = 1.0f;
        MainSoundManager.instance._UI_Btn_Sound();
        switch (id)
        {
            case 0:
                // Every entry of the finished tutorial's list gets tutorial_get = 1, whatever its
                // count.
                for (int i = 0; i < TutorialDataJson.instance.Tuto_Data_01.Count; i++)
                {
                    TutorialDataJson.instance.Tuto_Data_01[i].tutorial_get = 1;
                }
                // Only tutorial 0 chains straight into the daily check popup.
                UI_Event_Special_DailyCheck.instance.Initialize_Popup_DailyCheck(0);
                // Firebase event "Custom_Tutorial" with a single parameter named after the
                // tutorial number and value 1.
                FirebaseAnalytics.LogEvent("Custom_Tutorial", "1_Tutorial", 1);
                break;
            case 1:
                for (int i = 0; i < TutorialDataJson.instance.Tuto_Data_02.Count; i++)
                {
                    TutorialDataJson.instance.Tuto_Data_02[i].tutorial_get = 1;
                }
                FirebaseAnalytics.LogEvent("Custom_Tutorial", "2_Tutorial", 1);
                break;
            case 2:
                for (int i = 0; i < TutorialDataJson.instance.Tuto_Data_03.Count; i++)
                {
                    TutorialDataJson.instance.Tuto_Data_03[i].tutorial_get = 1;
                }
                FirebaseAnalytics.LogEvent("Custom_Tutorial", "3_Tutorial", 1);
                break;
            case 3:
                UI_Popup_GuideTap.instance.Open_GuideTap(3);
                for (int i = 0; i < TutorialDataJson.instance.Tuto_Data_04.Count; i++)
                {
                    TutorialDataJson.instance.Tuto_Data_04[i].tutorial_get = 1;
                }
                FirebaseAnalytics.LogEvent("Custom_Tutorial", "4_Tutorial", 1);
                break;
            case 4:
                UI_Popup_GuideTap.instance.Open_GuideTap(4);
                for (int i = 0; i < TutorialDataJson.instance.Tuto_Data_05.Count; i++)
                {
                    TutorialDataJson.instance.Tuto_Data_05[i].tutorial_get = 1;
                }
                FirebaseAnalytics.LogEvent("Custom_Tutorial", "5_Tutorial", 1);
                break;
            case 5:
                UI_Popup_GuideTap.instance.Open_GuideTap(5);
                for (int i = 0; i < TutorialDataJson.instance.Tuto_Data_06.Count; i++)
                {
                    TutorialDataJson.instance.Tuto_Data_06[i].tutorial_get = 1;
                }
                FirebaseAnalytics.LogEvent("Custom_Tutorial", "6_Tutorial", 1);
                break;
            case 6:
                for (int i = 0; i < TutorialDataJson.instance.Tuto_Data_07.Count; i++)
                {
                    TutorialDataJson.instance.Tuto_Data_07[i].tutorial_get = 1;
                }
                FirebaseAnalytics.LogEvent("Custom_Tutorial", "7_Tutorial", 1);
                break;
        }
        // The save runs after the flags are set in every case, so the seen state is written to
        // storage.
        TutorialDataJson.instance.SaveJson();
        // The object is only deactivated, not destroyed, so UI_Tutorial's cached reference can
        // show it again later.
        this.gameObject.SetActive(false);
    }
}

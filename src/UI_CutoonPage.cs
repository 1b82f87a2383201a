/*
 * Steps through the pages of one story comic, showing one page child at a time. While the story's
 * story_get_value is 0 (not yet seen), the game stays paused. _EndPage sets that value to 1, saves
 * story data and, for story 0, logs the prologue event once per install through the F_Prologue
 * PlayerPrefs flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CutoonPage : MonoBehaviour
{
    int story_index;
    public int page_index;
    public GameObject[] m_Cutoons;
    public GameObject m_Ui_Cutoon;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void _Init_Page(int index)
    {
        story_index = index;
        page_index = 0;
        for (int i = 0; i < m_Cutoons.Length; i++)
        {
            m_Cutoons[i].SetActive(false);
        }
        // Page 0 is always shown, so m_Cutoons must hold at least one page.
        m_Cutoons[page_index].SetActive(true);
        if (StoryDataJson.instance.List_Storys[story_index].story_get_value == 0)
        {
            Time.timeScale = 0;
        }
    }

    public void _NextPage()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // page_index is not capped, so this must not be called on the last page or it runs past
        // the end of m_Cutoons.
        page_index++;
        for (int i = 0; i < m_Cutoons.Length; i++)
        {
            m_Cutoons[i].SetActive(false);
        }
        m_Cutoons[page_index].SetActive(true);
    }

    public void _EndPage()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        if (StoryDataJson.instance.List_Storys[story_index].story_get_value == 0)
        {
            Time.timeScale = 1;
            StoryDataJson.instance.List_Storys[story_index].story_get_value = 1;
            StoryDataJson.instance.Save_Json_Story();
            if (story_index == 0 && PlayerPrefs.GetInt("F_Prologue", 0) == 0)
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Custom_Login_Event", "Prologue", "Success");
                PlayerPrefs.SetInt("F_Prologue", 1);
            }
        }
        m_Ui_Cutoon.SetActive(false);
    }
}

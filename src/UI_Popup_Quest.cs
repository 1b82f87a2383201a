/*
 * Builds nine quest entries and routes game events to them by name, adding to each entry's running
 * count and refreshing its gauge. Initialize_Quest must run before Quest_Check, since the event
 * cases index m_List_Quest 0 to 8 in creation order. Some counts also report platform achievements
 * when they reach set totals, and the first reset logs a Firebase Analytics event. The popup opens
 * and closes through ExitManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Firebase.Analytics;

public class UI_Popup_Quest : MonoBehaviour
{
    public static UI_Popup_Quest instance;

    public GameObject m_UI_Quest;
    public List<GameObject> m_List_Quest;
    public GameObject m_Quest;
    public Transform m_Quest_Panel;

    public GameObject quest_icon;
    public Sprite[] quest_icons;
    public GameObject quest_notice;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
    }

    // Create Quest Data
    public void Initialize_Quest()
    {
        // Entry i gets quest data i, and the indexes 0 to 8 used in Quest_Check hold only if the
        // list was empty before this runs.
        for (int i = 0; i < 9; i++)
        {
            GameObject quest = Instantiate(m_Quest);
            quest.transform.SetParent(m_Quest_Panel);
            quest.transform.localScale = Vector3.one;
            quest.GetComponent<QuestListData>().Init_Quest_Data(i);
            quest.SetActive(true);
            m_List_Quest.Add(quest);
        }
    }

    // Achievement Check
    public void Quest_Check(string quest_name, double value)
    {
        // Each case adds the reported amount to one entry's running count and then calls
        // GaugeCheck; an unknown name changes nothing.
        switch (quest_name)
        {
            // 캐릭터 레벨업
            case "CharGet":
                m_List_Quest[0].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[0].GetComponent<QuestListData>().GaugeCheck();
                break;
            // 스테이지 클리어
            case "StageClear":
                m_List_Quest[1].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[1].GetComponent<QuestListData>().GaugeCheck();
                break;
            // 골드 획득
            case "GoldGet":
                m_List_Quest[2].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[2].GetComponent<QuestListData>().GaugeCheck();
                break;
            // 소울 획득
            case "SoulstoneGet":
                m_List_Quest[3].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[3].GetComponent<QuestListData>().GaugeCheck();
                break;
            // 탭 공격
            case "TapUse":
                m_List_Quest[4].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[4].GetComponent<QuestListData>().GaugeCheck();
                // These checks use exact equality on the running total, so an achievement is
                // reported only when an addition lands exactly on 1000 or 10000. For example, 999
                // plus 1 reports, but 995 plus 10 does not.
                if (m_List_Quest[4].GetComponent<QuestListData>().quest_count_Value == 1000)
                {
                    // A progress of 100 marks the achievement complete, and the result callback
                    // ignores success.
                    Social.ReportProgress("ACHIEVEMENT_ID_TAP_1000", 100.0f, (bool success) => { });
                }
                else if (m_List_Quest[4].GetComponent<QuestListData>().quest_count_Value == 10000)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_TAP_10000", 100.0f, (bool success) => { });
                }
                break;
            // 몬스터 처치
            case "KillMonster":
                m_List_Quest[5].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[5].GetComponent<QuestListData>().GaugeCheck();
                break;
            // 환생
            case "ResetCount":
                m_List_Quest[6].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[6].GetComponent<QuestListData>().GaugeCheck();

                // On the first reset, besides the achievement, the current stage as a long and the
                // play time as a double are logged in a Firebase Analytics event.
                if (m_List_Quest[6].GetComponent<QuestListData>().quest_count_Value == 1)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_RESET_1", 100.0f, (bool success) => { });
                    Parameter[] env_list = {
                            new Parameter("Refresh_Stage", (long)UserDataScript.instance.m_Stage),
                            new Parameter("Refresh_Playtime", (double)UserDataScript.instance.PlayTime) };
                    FirebaseAnalytics.LogEvent("Custom_First_Refresh", env_list);
                }
                else if (m_List_Quest[6].GetComponent<QuestListData>().quest_count_Value == 30)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_RESET_30", 100.0f, (bool success) => { });
                }
                else if (m_List_Quest[6].GetComponent<QuestListData>().quest_count_Value == 100)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_RESET_100", 100.0f, (bool success) => { });
                }
                break;
            // 챌린지 키 사용
            case "UsedChallengeKey":
                m_List_Quest[7].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[7].GetComponent<QuestListData>().GaugeCheck();
                break;
            // 광고 보기
            case "ViewAds":
                m_List_Quest[8].GetComponent<QuestListData>().quest_count_Value += value;
                m_List_Quest[8].GetComponent<QuestListData>().GaugeCheck();

                // Reported only when the ad count equals exactly 100.
                if (m_List_Quest[8].GetComponent<QuestListData>().quest_count_Value == 100)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_VIEW_ADS_100", 100.0f, (bool success) => { });
                }
                break;
        }
    }

    // Quest Popup Open
    public void _Open_Popup_Quest()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        m_UI_Quest.SetActive(true);
        ExitManager.instance.InsertPopup(m_UI_Quest);
    }

    // Quest Popup Close
    public void _Close_Popup_Quest()
    {
        ExitManager.instance.ClosePopup();
    }
}

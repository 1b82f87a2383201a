using System;
using BackEnd;
using LitJson;
using UnityEngine;

/// <summary>
/// Owns the special 7-day attendance popup (UI_Special_DailyCheck) and its menu icon, and creates
/// the popup the first time it is requested, as UI_Config_DailyCheck does for the regular one.
/// </summary>
public class UI_Event_Special_DailyCheck : MonoBehaviour
{
    public static UI_Event_Special_DailyCheck instance;

    public GameObject prefab_Special_DailyCheck;

    // 스페셜 출석 팝업 (처음 열 때 만든다)
    public GameObject m_UI_Special_DailyCheck;

    // 메뉴의 스페셜 출석 아이콘 (7일차를 받으면 꺼진다)
    public GameObject m_Icon_Special_DailyCheck;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// type 0 is the automatic open at boot (GameManager, and the end of the first tutorial): it is
    /// skipped once today's cell is claimed, or once all seven are claimed, and then the regular
    /// attendance popup opens in its place. type 1 (the icon button) always shows the popup.
    /// </summary>
    public void Initialize_Popup_DailyCheck(int type)
    {
        if (m_UI_Special_DailyCheck == null)
        {
            m_UI_Special_DailyCheck = Instantiate(prefab_Special_DailyCheck);
            m_UI_Special_DailyCheck.transform.SetParent(this.transform);
            m_UI_Special_DailyCheck.transform.localScale = Vector3.one;
            m_UI_Special_DailyCheck.transform.localPosition = Vector3.zero;
            m_UI_Special_DailyCheck.GetComponent<UI_Special_DailyCheck>().Initialize_Special_Daily();
        }

        if (type == 0)
        {
            // 7일을 다 받았으면 아이콘도 끈다
            if (Is_AllClaimed())
            {
                m_Icon_Special_DailyCheck.SetActive(false);
                m_UI_Special_DailyCheck.SetActive(false);
                Open_Regular_DailyCheck();
                return;
            }

            BackendReturnObject serverTime = Backend.Utils.GetServerTime();
            string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
            DateTime dateTime = DateTime.Parse(value);
            // Like "GetDay", "GetSpecialDay" holds the date of the last claim
            // (SpecialDailyData.SpecialDaily_Confirm); empty means nothing has been claimed yet.
            string day = PlayerPrefs.GetString("GetSpecialDay", "");
            if (dateTime.ToString("yyyy-MM-dd") == day)
            {
                m_UI_Special_DailyCheck.SetActive(false);
                Open_Regular_DailyCheck();
                return;
            }
            m_UI_Special_DailyCheck.SetActive(true);
            Special_Daily_CheckAble();
        }
        else if (type == 1)
        {
            m_UI_Special_DailyCheck.SetActive(true);
            Special_Daily_CheckAble();
        }
    }

    // 받을 수 있는 칸에 효과 표시
    void Special_Daily_CheckAble()
    {
        UI_Special_DailyCheck popup = m_UI_Special_DailyCheck.GetComponent<UI_Special_DailyCheck>();
        for (int i = 0; i < popup.List_sDaily.Count; i++)
        {
            popup.List_sDaily[i].GetComponent<SpecialDailyData>().SpecialDaily_CheckAble();
        }
    }

    bool Is_AllClaimed()
    {
        for (int i = 0; i < SpecialDailyDataJson.instance.List_Special_DailyItem.Count; i++)
        {
            if (SpecialDailyDataJson.instance.List_Special_DailyItem[i].sdaily_get == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The boot chain opens the regular attendance popup when the special one is closed
    /// (UI_Special_DailyCheck.Close_Daily). When the special one is not shown, it opens here
    /// instead, once per scene like there.
    /// </summary>
    void Open_Regular_DailyCheck()
    {
        if (UI_Config_DailyCheck.instance != null && UI_Config_DailyCheck.instance.m_UI_DailyCheck == null)
        {
            UI_Config_DailyCheck.instance.Initialize_Popup_DailyCheck(0);
        }
    }
}

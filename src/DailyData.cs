/*
 * Runs one slot of the daily check-in reward grid. It shows the slot's icon, amount and claimed
 * mark, decides whether the shared highlight effect should sit on it, and grants the reward when
 * tapped. Each slot finds its own position in DailyDataJson.instance.List_DailyItem by matching
 * index. A slot past the first can be claimed only once the previous entry is claimed and the
 * server date has moved past that claim's time. DailyCheck_Initialize sets the display,
 * Daily_CheckAble places the effect, and DailyCheck_Confirm records the claim, saves both JSON
 * stores, reports achievements and sends the reward by post.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class DailyData : MonoBehaviour
{
    public DailyItem daily;

    public Text today;
    public Text daily_value;
    public Image daily_icon;
    public GameObject daily_confirm;

    private static Action<bool> sd;

    private static Action<bool> se;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	/// <summary>
	/// Picks the icon by daily_item, with 1 to 4 mapping to daily_icons[0] to [3], each with a size
	/// tuned to its sprite. Any other value leaves the current sprite and size unchanged.
	/// </summary>
	public void DailyCheck_Initialize()
    {
        switch(daily.daily_item)
        {
            case 1:
                daily_icon.sprite = UI_DailyCheck.instance.daily_icons[0];
                daily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(58f, 58f);
                break;
            case 2:
                daily_icon.sprite = UI_DailyCheck.instance.daily_icons[1];
                daily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(48f, 39f);
                break;
            case 3:
                daily_icon.sprite = UI_DailyCheck.instance.daily_icons[2];
                daily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(58f, 58f);
                break;
            case 4:
                daily_icon.sprite = UI_DailyCheck.instance.daily_icons[3];
                daily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(54f, 52.5f);
                break;
        }

        // A daily_get of 1 shows the claimed mark and 0 hides it; other values leave the mark as
        // it is.
        if(daily.daily_get == 1)
        {
            daily_confirm.SetActive(true);
        }else if(daily.daily_get == 0)
        {
            daily_confirm.SetActive(false);
        }

        // Uses the same Calculation_DailyCheck_Value that DailyCheck_Confirm uses for the granted
        // reward, so the shown amount matches what is sent.
        daily_value.text = Value.ValueCalculation.Calculation_DailyCheck_Value(daily.daily_value).ToString();
    }

    public void Daily_CheckAble()
    {
        // target ends as the position of the last entry whose index equals this slot's. It also
        // stays 0 when nothing matches, so that case takes the first-slot branch.
        int target = 0;
        for(int i = 0; i < DailyDataJson.instance.List_DailyItem.Count; i++)
        {
            if(DailyDataJson.instance.List_DailyItem[i].index == daily.index)
            {
                target = i;
            }
        }

        if(target == 0)
        {
            if (daily.daily_get == 0)
            {
                UI_DailyCheck.instance.daily_effect.transform.SetParent(this.transform);
                UI_DailyCheck.instance.daily_effect.transform.localPosition = Vector2.zero;
                UI_DailyCheck.instance.daily_effect.SetActive(true);
            }
        }else if(target != 0)
        {
            // The effect is one shared object, so once a slot has shown it, later slots skip and
            // at most one highlight is placed.
            if (!UI_DailyCheck.instance.daily_effect.activeInHierarchy)
            {
                if(daily.daily_get == 0)
                {
                    DateTime useDay = new DateTime();
                    // A daily_time of "0" on the previous entry skips the comparison, which leaves
                    // this slot without the effect.
                    if (DailyDataJson.instance.List_DailyItem[target - 1].daily_time != "0")
                    {
                        useDay = DateTime.Parse(DailyDataJson.instance.List_DailyItem[target - 1].daily_time);
                        BackEnd.BackendReturnObject bro = BackEnd.Backend.Utils.GetServerTime();
                        string time = bro.GetReturnValuetoJSON()["utcTime"].ToString();
                        DateTime Day = DateTime.Parse(time);
                        // Compares the server UTC time to the previous claim by day, then month,
                        // then year. For example, a stored day-of-month of 5 and a server day of 6
                        // turns the effect on, while equal days fall through to the month and year
                        // checks.
                        if (Day.Day > useDay.Day)
                        {
                            EffectOn();
                        }
                        else if (Day.Month > useDay.Month)
                        {
                            EffectOn();
                        }
                        else if (Day.Year > useDay.Year)
                        {
                            EffectOn();
                        }
                        else
                        {
                            Debug.Log("Not Effect");
                        }
                    }
                }
            }
        }
    }
    public void DailyCheck_Confirm()
    {
        bool check = false;

        int target = 0;

        for (int i = 0; i < DailyDataJson.instance.List_DailyItem.Count; i++)
        {
            if (DailyDataJson.instance.List_DailyItem[i].index == daily.index)
            {
                target = i;
            }
        }

        // Server time is fetched once, before any branch, so the same instant feeds the
        // comparison, the stored daily_time and the GetDay preference.
        BackEnd.BackendReturnObject bro = BackEnd.Backend.Utils.GetServerTime();
        string time = bro.GetReturnValuetoJSON()["utcTime"].ToString();
        DateTime Day = DateTime.Parse(time);

        if (daily.daily_get == 0)
        {
            // A later slot needs the previous entry claimed; if that entry is unclaimed, the
            // method returns without doing anything.
            if(target != 0)
            {
                if(DailyDataJson.instance.List_DailyItem[target - 1].daily_get != 0)
                {
                    // daily_time is written with Day.ToString() below and read back with
                    // DateTime.Parse, so both sides use the current culture's default format.
                    DateTime useDay = DateTime.Parse(DailyDataJson.instance.List_DailyItem[target - 1].daily_time);

                    if (Day.Day > useDay.Day)
                    {
                        check = true;
                    }
                    else if (Day.Month > useDay.Month)
                    {
                        check = true;
                    }
                    else if (Day.Year > useDay.Year)
                    {
                        check = true;
                    }
                    else
                    {
                        check = false;
                    }
                }
                else if(DailyDataJson.instance.List_DailyItem[target - 1].daily_get == 0)
                {
                    return;
                }
            }
            else if(target == 0)
            {
                check = true;
            }
        }else if(daily.daily_get == 1)
        {
            // An already claimed slot returns at once, so repeated taps cannot grant the reward
            // twice.
            return;
        }

        if (check)
        {
            // Returns the shared effect to the main daily-check panel and hides it before this
            // slot is marked claimed.
            UI_DailyCheck.instance.daily_effect.transform.SetParent(UI_Config_DailyCheck.instance.m_UI_DailyCheck.transform);
            UI_DailyCheck.instance.daily_effect.transform.localPosition = Vector2.zero;
            UI_DailyCheck.instance.daily_effect.SetActive(false);

            // Starting from zero scale lets the 0.35 s elastic tween pop the claimed mark in.
            daily_confirm.transform.localScale = Vector3.zero;
            daily_confirm.transform.DOScale(1f, 0.35f).SetEase(Ease.OutElastic);
            daily_confirm.SetActive(true);
            daily.daily_get = 1;

            // Currency name sent with the post; it stays null for daily_item values outside 1 to
            // 4.
            string curreny_refer = null;

            switch (daily.daily_item)
            {
                case 1:
                    curreny_refer = "Ruby";
                    break;
                case 2:
                    curreny_refer = "Goldbone";
                    break;
                case 3:
                    curreny_refer = "SoulStone";
                    break;
                case 4:
                    curreny_refer = "GoldKey";
                    break;
            }

            string time_text = Day.ToString();

            // Writes the claim into every list entry with this index, so the saved JSON and later
            // Daily_CheckAble passes see it.
            for (int i = 0; i < DailyDataJson.instance.List_DailyItem.Count; i++)
            {
                if (DailyDataJson.instance.List_DailyItem[i].index == daily.index)
                {
                    DailyDataJson.instance.List_DailyItem[i].daily_get = 1;
                    DailyDataJson.instance.List_DailyItem[i].daily_time = time_text;
                }
            }

            DailyDataJson.instance.Save_Json_Daily();

            UserDataJson.instance.userData.user_count_daily += 1;

            // Achievements are reported only when the count lands exactly on 1 or 20, each with a
            // progress of 100.
            if(UserDataJson.instance.userData.user_count_daily == 1)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_DAILY_1", 100, (bool success) =>
                {
                });
            }else if(UserDataJson.instance.userData.user_count_daily == 20)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_DAILY_20", 100, (bool success) =>
                {
                });
            }

            UserDataJson.instance.SaveUserJson();

            int reward = Value.ValueCalculation.Calculation_DailyCheck_Value(daily.daily_value);
            
            // The second argument turns the slot index into a 1-based number; for example, index
            // 10000 gives "1" and 10006 gives "7".
            TheBackend_Post.instance.SendPost_Item(curreny_refer, (daily.index - 10000 + 1).ToString(), reward, time_text);

            PlayerPrefs.SetString("GetDay", Day.ToString("yyyy-MM-dd"));
        }
    }

    void EffectOn()
    {
        UI_DailyCheck.instance.daily_effect.transform.SetParent(this.transform);
        UI_DailyCheck.instance.daily_effect.transform.localPosition = Vector2.zero;
        UI_DailyCheck.instance.daily_effect.SetActive(true);
    }
}

/*
 * Fills the profile popup's value texts from the combined dog stats, the costume count and saved
 * user counters, ending with total play time. value must hold at least 13 Text entries in this
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Config_MyInfo : MonoBehaviour {

    public GameObject m_Config_MyInfo;

    public Text[] value;

    // Use this for initialization
    void Start () {

    }

    public void Initialize_MyInfo()
    {
        value[0].text = Value.ValueChange.ConvertValue(DaengDaengScript.instance.m_dogsAtk.ToString("F0"));
        value[1].text = Value.ValueChange.ConvertValue(DaengDaengScript.instance.m_dogsMaxHp.ToString("F0"));

        value[2].text = UI_CostumeList.instance.m_Costume_Count.ToString();
        value[3].text = UserDataJson.instance.userData.user_refresh_num.ToString();
        value[4].text = UserDataJson.instance.userData.user_best_stage.ToString();
        value[5].text = UserDataJson.instance.userData.user_count_stage.ToString();
        value[6].text = UserDataJson.instance.userData.user_count_ruby.ToString();
        value[7].text = Value.ValueChange.ConvertValue(UserDataJson.instance.userData.user_count_refresh_stone.ToString("F0"));
        value[8].text = Value.ValueChange.ConvertValue(UserDataJson.instance.userData.user_count_goldbone.ToString("F0"));
        value[9].text = UserDataJson.instance.userData.user_lv_challenge_tower.ToString();
        value[10].text = UserDataJson.instance.userData.user_max_cat_dungeon.ToString();
        value[11].text = UserDataJson.instance.userData.user_count_daily.ToString();

        // hour divides the whole-second PlayTime by 3600, and minute and second split the
        // remainder. For example, 3725 s gives 1 hour, then 125 s left gives 2 minutes and 5
        // seconds, shown as "1시간2분5초". Hours are dropped when zero, and minutes too when both are
        // zero.
        int hour = (int)UserDataScript.instance.PlayTime / 3600;
        int minute = (int)(UserDataScript.instance.PlayTime % 3600f) / 60;
        int second = (int)(UserDataScript.instance.PlayTime % 3600f) % 60;
        if (hour > 0)
        {
            value[12].text = hour.ToString() + "시간" + minute.ToString() + "분" + second.ToString() + "초";
        }else if(minute > 0)
        {
            value[12].text = minute.ToString() + "분" + second.ToString() + "초";
        }else
        {
            value[12].text = second.ToString() + "초";
        }
    }

    public void Close_MyInfo()
    {
        ExitManager.instance.ClosePopup();
    }
}

/*
 * Holds one mailbox entry: its title, body, timestamp and up to seven item name and count pairs.
 * It shows the title and a short date on the list row. On tap it opens the post detail popup with
 * all of these values and registers that popup with the exit manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PostListData : MonoBehaviour
{
    public int index;
    public string s_title;
    public string s_content;
    public string s_datetime;
    public string s_item_01;
    public int s_item_01_count;
    public string s_item_02;
    public double s_item_02_count;
    public string s_item_03;
    public double s_item_03_count;
    public string s_item_04;
    public double s_item_04_count;
    public string s_item_05;
    public int s_item_05_count;
    public string s_item_06;
    public int s_item_06_count;
    public string s_item_07;
    public double s_item_07_count;

    public Text title;
    public Text date;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Initialize_Post()
    {
        title.text = s_title;
        System.DateTime dt = System.DateTime.Parse(s_datetime);
        // The year is cut to two digits and no part is zero-padded, so 2024-03-05 09:07 shows as
        // "24-3-5" with "9:7" on the next line. DateTime.Parse throws if s_datetime cannot be
        // parsed.
        date.text = dt.Year - 2000 + "-" + dt.Month + "-" + dt.Day + "\n" + dt.Hour + ":" + dt.Minute;
    }

    public void Open_Post_Info()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        UI_Popup_Post_Info.instance.m_Popup_Post_info.SetActive(true);
        UI_Popup_Post_Info.instance.Initailze_Post_Info(index, s_title, s_content, s_item_01, s_item_01_count, s_item_02, s_item_02_count, s_item_03, s_item_03_count, s_item_04, s_item_04_count, s_item_05, s_item_05_count, s_item_06, s_item_06_count, s_item_07, s_item_07_count);
        ExitManager.instance.InsertPopup(UI_Popup_Post_Info.instance.m_Popup_Post_info);
    }
}

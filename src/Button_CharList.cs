/*
 * Backs one row of the character list: the row keeps a character index and the gold cost of its
 * level-up, sends taps on the row to the list's info panel, and handles the level-up purchase. A
 * level-up runs only when current gold covers n_Gold. It then replays the button and level
 * effects, spends the gold and raises the character's level by the list's current step count.
 * After that it feeds the repeat quest, recalculates status, saves user and dog data and asks the
 * list to rebuild this row. TextLengthToIcon moves the gold icon left as the cost text gets
 * longer.
 */
using UnityEngine;
using UnityEngine.UI;
using CostumeStats;
using Value;

public class Button_CharList : MonoBehaviour
{
    /// <summary>
    /// Position of this character in DogDataJson.instance.dogDataList; the same value is passed to
    /// the list for the info panel and for the row refresh.
    /// </summary>
    public int index;
    public Image m_Btn;
    public Image m_Icon;
    public Image m_GoldIcon;
    public Text t_Name;
    public Text t_Transcendence_LV;
    /// <summary>
    /// Gold charged for one level-up press; it is compared with the user's gold and then subtracted
    /// from it.
    /// </summary>
    public double n_Gold;
    public Text t_Gold;
    public Text t_Atk;
    public Text t_Hp;

    [Header("Lock")]
    public GameObject char_Lock;
    public Text Lock_Text;

    public GameObject m_Lv_Effect;
    public GameObject m_Btn_Effects;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void _Open_CharInfo()
    {
        UI_CharList.instance._Button_UI_CharInfo(index);
    }

    public void _CharLevelup()
    {
        if(UserDataScript.instance.Gold >= n_Gold){
            MainSoundManager.instance._UI_Btn_Sound();
            m_Btn_Effects.SetActive(true);
            // Rebind resets the animator, so the effect replays from its start even when the
            // object was already active.
            m_Btn_Effects.GetComponent<Animator>().Rebind();

            m_Lv_Effect.SetActive(true);
            m_Lv_Effect.GetComponent<Animator>().Rebind();
            UserDataScript.instance.Update_Min_Gold(n_Gold);
            // The level grows by m_LevelCount rather than by one, so a step count of 10 adds ten
            // levels for the single n_Gold subtraction above.
            DogDataJson.instance.dogDataList[index].ch_level += UI_CharList.instance.m_LevelCount;
            
            //Repeat Quset Count
            if(UI_RepeatQueset.instance.request == (int)DefineData.RepeatQuestRequest.levelup_daeng ||
            UI_RepeatQueset.instance.request == (int)DefineData.RepeatQuestRequest.levelup_all){
                UI_RepeatQueset.instance.Count_Repeat_Quest(UI_CharList.instance.m_LevelCount);
            }

            DaengDaengScript.instance.Update_Status();
            UserDataJson.instance.SaveUserJson();
            DogDataJson.instance.SaveDogJson();
            // The refresh comes after the level change and both saves, so the row is rebuilt from
            // the updated data.
            UI_CharList.instance.UpdateCharList(index);
        }
    }

    public void TextLengthToIcon()
    {
        int count = t_Gold.text.Length;
        string str = t_Gold.text;
        // Texts with a decimal point use their own offsets: a 4-character text such as "1.5K" puts
        // the icon at x -32, while a 3-character text with no point puts it at x -30. Lengths that
        // are not listed leave the icon where it is.
        if(str.Contains(".")){
            switch(count){
                case 4:
                m_GoldIcon.transform.localPosition = new Vector2(-32f, -20f);
                break;
                case 5:
                m_GoldIcon.transform.localPosition = new Vector2(-42f, -20f);
                break;
                case 6:
                m_GoldIcon.transform.localPosition = new Vector2(-47f, -20f);
                break;
            }
        }else{
            switch(count){
                case 1:
                m_GoldIcon.transform.localPosition = new Vector2(-15f, -20f);
                break;
                case 2:
                m_GoldIcon.transform.localPosition = new Vector2(-20f, -20f);
                break;
                case 3:
                m_GoldIcon.transform.localPosition = new Vector2(-30f, -20f);
                break; 
            }
        }
    }
}

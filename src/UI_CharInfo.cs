/*
 * Runs the character detail popup for four dogs. Initialize_Info builds each character's active
 * and passive skill entries, Update_Infomation fills the status panel, and the transcendence
 * buttons sell levels for soulstones. Update_Infomation stores the shown character in info_index,
 * which the purchase methods, _Change_Skill_Type and Char_Passive_LevelUp_Check act on, so it
 * should run before them. Each purchase spends soulstone, raises and saves the level, refreshes
 * passives, status and the character list, then re-runs Update_Infomation. The +10 and +100
 * buttons slide in after five quick single purchases, and a three-second timer in Update slides
 * them away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_CharInfo : MonoBehaviour
{
    /// <summary>
    /// Single live instance; Awake destroys the GameObject of any later copy.
    /// </summary>
    public static UI_CharInfo instance;

    /// <summary>
    /// Character currently shown, where 0 to 3 follow the Daeng, Beagle, French and Schnauzer panel
    /// order used throughout this class.
    /// </summary>
    int info_index;

    public GameObject m_UI_Charinfo;

    [Header("Status Field")]
    public Image ch_Icon;
    public Sprite[] ch_Icon_Sprite;

    public Text t_Name;
    public Text t_Text;

    public Text t_T_lv;

    public Text t_Atk;
    public Text t_MaxHp;

    public Text t_Critical;
    public Text t_CriticalDamage;

    /// <summary>
    /// Element 0 buys one level, 1 buys ten and 2 buys a hundred; only elements 1 and 2 are ever
    /// moved or hidden.
    /// </summary>
    [Header("Transcendence Field")]
    public List<GameObject> btn_Transcendence;

    /// <summary>
    /// Seconds left before the +10 and +100 buttons hide again; each purchase sets it back to 3.
    /// </summary>
    private float btn_Transcendence_Time = 0f;

    /// <summary>
    /// Single purchases made while the extra buttons are hidden; it returns to 0 whenever they
    /// hide.
    /// </summary>
    private int btn_Transcendence_Count = 0;

    [Header("Skill Field")]
    public GameObject m_Acitve;
    public List<GameObject> m_Active_List;
    public List<GameObject> m_Active_Chagne;
    public Sprite[] Sprite_Active_Chagne;
    public int m_Active_View = 1;

    public GameObject m_Passive;

    public GameObject m_Daeng_Skill;
    public Transform m_Daeng_Skill_Passive_Panel;
    public List<GameObject> List_Daeng_Skill_Passive;

    public GameObject m_Beagle_Skill;
    public Transform m_Beagle_Skill_Passive_Panel;
    public List<GameObject> List_Beagle_Skill_Passive;

    public GameObject m_French_Skill;
    public Transform m_French_Skill_Passive_Panel;
    public List<GameObject> List_French_Skill_Passive;

    public GameObject m_Schnauzer_Skill;
    public Transform m_Schnauzer_Skill_Passive_Panel;
    public List<GameObject> List_Schnauzer_Skill_Passive;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Counts the timer down each frame. When it crosses zero, the extra buttons tween back to y
    /// 255 in 0.2 s and are deactivated when the second button's tween completes.
    /// </summary>
    void Update()
    {
        if (btn_Transcendence_Time > 0f)
        {
            btn_Transcendence_Time -= Time.deltaTime;

            if (btn_Transcendence_Time <= 0f)
            {
                btn_Transcendence[1].transform.DOLocalMoveY(255f, 0.2f);               
                btn_Transcendence[2].transform.DOLocalMoveY(255f, 0.2f).OnComplete(_Btn_Exceed_False);

                btn_Transcendence_Count = 0;
            }
        }  
    }
    public void Initialize_Info()
    {
        // Starts at 1 so the single-level button stays visible while the other two are parked at y
        // 255 and hidden.
        for (int i = 1; i < btn_Transcendence.Count; i++)
        {
            btn_Transcendence[i].transform.DOLocalMoveY(255f, 0.2f);
            btn_Transcendence[i].SetActive(false);
        }

        btn_Transcendence_Count = 0;

        // Makes one active skill object per character under that character's panel. Its position
        // in m_Active_List equals the character index, which _Change_Skill_Type relies on.
        for (int i = 0; i < 4; i++)
        {
            GameObject go_active = Instantiate(m_Acitve);
            switch (i)
            {
                case 0:
                    go_active.transform.SetParent(m_Daeng_Skill.transform);
                    break;
                case 1:
                    go_active.transform.SetParent(m_Beagle_Skill.transform);
                    break;
                case 2:
                    go_active.transform.SetParent(m_French_Skill.transform);
                    break;
                case 3:
                    go_active.transform.SetParent(m_Schnauzer_Skill.transform);
                    break;
            }

            go_active.GetComponent<Info_Active_Skill> ().Init_Data(i);

            go_active.transform.localScale = new Vector3(1f, 1f, 1f);
            go_active.SetActive(true);
            m_Active_List.Add(go_active);
        }

        // Makes five passive entries per character, 20 in all. Each gets its character and slot
        // through Init_Data(i, j) and goes into that character's list for
        // Char_Passive_LevelUp_Check.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                GameObject go_passive = Instantiate(m_Passive);
                go_passive.GetComponent<Info_Passive_Skill>().Init_Data(i,j);
                switch (i)
                {
                    case 0:
                        go_passive.transform.SetParent(m_Daeng_Skill_Passive_Panel.transform);
                        List_Daeng_Skill_Passive.Add(go_passive);
                        break;
                    case 1:
                        go_passive.transform.SetParent(m_Beagle_Skill_Passive_Panel.transform);
                        List_Beagle_Skill_Passive.Add(go_passive);
                        break;
                    case 2:
                        go_passive.transform.SetParent(m_French_Skill_Passive_Panel.transform);
                        List_French_Skill_Passive.Add(go_passive);
                        break;
                    case 3:
                        go_passive.transform.SetParent(m_Schnauzer_Skill_Passive_Panel.transform);
                        List_Schnauzer_Skill_Passive.Add(go_passive);
                        break;
                }

                go_passive.transform.localScale = new Vector3(1f, 1f, 1f);
                go_passive.SetActive(true);
            }
        }

        // All skill panels start hidden; Open_Infomaiton shows one and ClosePopup hides all four.
        m_Daeng_Skill.SetActive(false);
        m_Beagle_Skill.SetActive(false);
        m_French_Skill.SetActive(false);
        m_Schnauzer_Skill.SetActive(false);
    }

    /// <summary>
    /// Only activates the chosen panel and never hides the others, so the previous one has to be
    /// closed through ClosePopup first. Indexes outside 0 to 3 do nothing.
    /// </summary>
    public void Open_Infomaiton(int index)
    {
        switch (index)
        {

            case 0:
                m_Daeng_Skill.SetActive (true);
                break;
            case 1:
                m_Beagle_Skill.SetActive(true);
                break;
            case 2:
                m_French_Skill.SetActive(true);
                break;
            case 3:
                m_Schnauzer_Skill.SetActive (true);
                break;
        }

    }
    public void Update_Infomation(int index)
    {
        ch_Icon.sprite = ch_Icon_Sprite[index];

        t_Name.text = DogDataJson.instance.dogDataList[index].ch_name;
        t_Text.text = DogDataJson.instance.dogDataList[index].ch_info;

        t_T_lv.text = "+ " + DogDataJson.instance.dogDataList[index].ch_transcendence_level.ToString();
        // Keeps the character list button's transcendence label in step with the panel's.
        UI_CharList.instance.m_charList[index].GetComponent<Button_CharList>().t_Transcendence_LV.text = "+" + DogDataJson.instance.dogDataList[index].ch_transcendence_level;

        double Atk = DaengDaengScript.instance.m_Dogs[index].GetComponent<DaengStatus>().atk;
        // The attack bonus sums treasure 0, Beagle passive list entry 3, French passive entry 0,
        // the costume collection and Daeng costume entry 9. Only Daeng (index 0) also adds its
        // passive entry 0.
        double Atk_Bouns = Value.ValueCalculation.Calculation_Treasure_Material_01_Increase_Atk(TreasureDataJson.instance.treasureList[0].treasure_lv) + 
                            Value.ValueCalculation.Calculation_Skill_Beagle_Passive_04_Strength(CharSkillDataJson.instance.m_Passive_Beagle_List[3].skill_level) +
                            Value.ValueCalculation.Calculation_Skill_French_Passive_01_Strength(CharSkillDataJson.instance.m_Passive_French_List[0].skill_level) +
                            Value.ValueCalculation.Calculation_Costume_Collection_Status() + 
                            Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(CostumeDataJson.instance.Costume_01_Daeng_List[9].costume_level);

        if (index == 0)
        {
            Atk_Bouns += Value.ValueCalculation.Calculation_Skill_Daeng_Passive_01_TripleKick(CharSkillDataJson.instance.m_Passive_Daeng_List[0].skill_level);
        }
        // Shows the base value rounded with "F0" and passed through ConvertValue, followed by the
        // bonus as a percentage in brackets.
        t_Atk.text = "공격력 " + Value.ValueChange.ConvertValue(Atk.ToString("F0")) + "(+ " + Value.ValueCalculation._Convert_Value_To_Percent(1, Atk_Bouns) + ")";

        double Hp = DaengDaengScript.instance.m_Dogs[index].GetComponent<DaengStatus>().maxHp;
        // The HP bonus sums treasure 1, Daeng passive entry 2, French passive entry 1, the costume
        // collection and Schnauzer costume entry 9, with no per-character extra.
        double Hp_Bouns = Value.ValueCalculation.Calculation_Treasure_Material_02_Increase_Hp(TreasureDataJson.instance.treasureList[1].treasure_lv) +
                            Value.ValueCalculation.Calculation_Skill_Daeng_Passive_03_Healthful(CharSkillDataJson.instance.m_Passive_Daeng_List[2].skill_level) +
                            Value.ValueCalculation.Calculation_Skill_French_Passive_02_Healthful(CharSkillDataJson.instance.m_Passive_French_List[1].skill_level) +
                            Value.ValueCalculation.Calculation_Costume_Collection_Status() + 
                            Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP(CostumeDataJson.instance.Costume_04_Schnauzer_List[9].costume_level);
        t_MaxHp.text = "체력 " + Value.ValueChange.ConvertValue(Hp.ToString("F0")) + "(+ " + Value.ValueCalculation._Convert_Value_To_Percent(1, Hp_Bouns) + ")";

        // The crit rate is divided by 100 before formatting, while the crit damage below is passed
        // unchanged.
        double Critical = DaengDaengScript.instance.m_Dogs[index].GetComponent<DaengStatus>().m_cri_rate / 100d;
        t_Critical.text = "치명타 확률 " + Value.ValueCalculation._Convert_Value_To_Percent(1, Critical);

        double Critical_Damage = DaengDaengScript.instance.m_Dogs[index].GetComponent<DaengStatus>().m_cri_dmg;
        t_CriticalDamage.text = "치명타 공격력 " + Value.ValueCalculation._Convert_Value_To_Percent(1, Critical_Damage);

        // Set before the buttons are re-initialised, so they and any later purchase use this
        // character.
        info_index = index;

        // Re-initialises every transcendence button for this character, then refreshes which
        // buttons and active skills can level up.
        for (int i=0;i<btn_Transcendence.Count;i++)
        {
            btn_Transcendence[i].GetComponent<Info_Transcendence_Data>().Init_Data(info_index);
        }
        Check_LevelUpAble();
    }

    public void _Char_Transcendence_1()
    {
        // Buys only when the soulstone balance covers the price held by this button's
        // Info_Transcendence_Data.
        if (UserDataScript.instance.Soulstone >= btn_Transcendence[0].GetComponent<Info_Transcendence_Data>().price)
        {
            UserDataScript.instance.Update_Min_Soulstone(btn_Transcendence[0].GetComponent<Info_Transcendence_Data>().price);
            MainSoundManager.instance._UI_Btn_Sound();
            // The level is raised and saved before Char_Passive_LevelUp_Check reads it, and
            // Update_Status runs before Update_Infomation reads the DaengStatus values.
            DogDataJson.instance.dogDataList[info_index].ch_transcendence_level += 1;
            DogDataJson.instance.SaveDogJson();
            Char_Passive_LevelUp_Check();
            DaengDaengScript.instance.Update_Status();
            UI_CharList.instance.UpdateCharList(info_index);
            Update_Infomation(info_index);

            // Counting happens only while the extra buttons are hidden, and each purchase resets
            // the 3 s timer. Five purchases, each under 3 s after the last, bring the count to 5,
            // which passes the > 4 test and slides the buttons to y 155 and 55.
            if (btn_Transcendence[1].activeInHierarchy == false)
            {
                btn_Transcendence_Count += 1;

                if (btn_Transcendence_Count > 4)
                {
                    btn_Transcendence[1].SetActive(true);
                    btn_Transcendence[1].transform.DOLocalMoveY(155f, 0.2f);
                    btn_Transcendence[2].SetActive(true);
                    btn_Transcendence[2].transform.DOLocalMoveY(55f, 0.2f);
                }
                btn_Transcendence_Time = 3f;
            }
        }
    }
    /// <summary>
    /// Same flow as the single purchase but adds 10 levels. It also restarts the timer so the extra
    /// buttons stay up while in use.
    /// </summary>
    public void _Char_Transcendence_10()
    {
        if (UserDataScript.instance.Soulstone >= btn_Transcendence[1].GetComponent<Info_Transcendence_Data>().price)
        {
            UserDataScript.instance.Update_Min_Soulstone(btn_Transcendence[1].GetComponent<Info_Transcendence_Data>().price);
            MainSoundManager.instance._UI_Btn_Sound();
            DogDataJson.instance.dogDataList[info_index].ch_transcendence_level += 10;
            DogDataJson.instance.SaveDogJson();
            Char_Passive_LevelUp_Check();
            DaengDaengScript.instance.Update_Status();
            UI_CharList.instance.UpdateCharList(info_index);
            Update_Infomation(info_index);
            btn_Transcendence_Time = 3f;
        }
    }
    /// <summary>
    /// Same flow again with 100 levels and the price from button 2.
    /// </summary>
    public void _Char_Transcendence_100()
    {
        if (UserDataScript.instance.Soulstone >= btn_Transcendence[2].GetComponent<Info_Transcendence_Data>().price)
        {
            UserDataScript.instance.Update_Min_Soulstone(btn_Transcendence[2].GetComponent<Info_Transcendence_Data>().price);
            MainSoundManager.instance._UI_Btn_Sound();
            DogDataJson.instance.dogDataList[info_index].ch_transcendence_level += 100;
            DogDataJson.instance.SaveDogJson();
            Char_Passive_LevelUp_Check();
            DaengDaengScript.instance.Update_Status();
            UI_CharList.instance.UpdateCharList(info_index);
            Update_Infomation(info_index);
            btn_Transcendence_Time = 3f;
        }
    }

    /// <summary>
    /// Completion callback from the hide tween in Update.
    /// </summary>
    void _Btn_Exceed_False()
    {
        btn_Transcendence[1].SetActive(false);
        btn_Transcendence[2].SetActive(false);
    }

    /// <summary>
    /// The selected tab gets sprite 0 with its button disabled, and the other tab gets sprite 1
    /// with its button enabled. The shown character's active skill object then switches view;
    /// values other than 0 and 1 skip the tab changes but are still passed on.
    /// </summary>
    public void _Change_Skill_Type(int View_Type)
    {
        switch (View_Type)
        {
            case 0:
                m_Active_Chagne[0].GetComponent<Button>().enabled = false;
                m_Active_Chagne[0].GetComponent<Image>().sprite = Sprite_Active_Chagne[0];

                m_Active_Chagne[1].GetComponent<Button>().enabled = true;
                m_Active_Chagne[1].GetComponent<Image>().sprite = Sprite_Active_Chagne[1];
                break;
            case 1:
                m_Active_Chagne[0].GetComponent<Button>().enabled = true;
                m_Active_Chagne[0].GetComponent<Image>().sprite = Sprite_Active_Chagne[1];

                m_Active_Chagne[1].GetComponent<Button>().enabled = false;
                m_Active_Chagne[1].GetComponent<Image>().sprite = Sprite_Active_Chagne[0];
                break;
        }

        m_Active_List[info_index].GetComponent<Info_Active_Skill>().Change_View_Type(View_Type);
        
    }

    /// <summary>
    /// Passes the shown character's transcendence level to each of its passive entries; other
    /// characters' passives are left untouched.
    /// </summary>
    public void Char_Passive_LevelUp_Check()
    {
        switch (info_index)
        {
            case 0:
                for(int i = 0; i < List_Daeng_Skill_Passive.Count; i++)
                {
                    List_Daeng_Skill_Passive[i].GetComponent<Info_Passive_Skill>().Passive_LevelUp_Check(DogDataJson.instance.dogDataList[info_index].ch_transcendence_level);
                }
                break;
            case 1:
                for (int i = 0; i < List_Beagle_Skill_Passive.Count; i++)
                {
                    List_Beagle_Skill_Passive[i].GetComponent<Info_Passive_Skill>().Passive_LevelUp_Check(DogDataJson.instance.dogDataList[info_index].ch_transcendence_level);
                }
                break;
            case 2:
                for (int i = 0; i < List_French_Skill_Passive.Count; i++)
                {
                    List_French_Skill_Passive[i].GetComponent<Info_Passive_Skill>().Passive_LevelUp_Check(DogDataJson.instance.dogDataList[info_index].ch_transcendence_level);
                }
                break;
            case 3:
                for (int i = 0; i < List_Schnauzer_Skill_Passive.Count; i++)
                {
                    List_Schnauzer_Skill_Passive[i].GetComponent<Info_Passive_Skill>().Passive_LevelUp_Check(DogDataJson.instance.dogDataList[info_index].ch_transcendence_level);
                }
                break;
        }
    }

    /// <summary>
    /// Refreshes every transcendence button and every character's active skill entry, not only the
    /// one shown.
    /// </summary>
    public void Check_LevelUpAble()
    {
        for(int i = 0; i < btn_Transcendence.Count; i++)
        {
            btn_Transcendence[i].GetComponent<Info_Transcendence_Data>().Check_LevelUpAble();
        }

        for(int i = 0; i < m_Active_List.Count; i++)
        {
            m_Active_List[i].GetComponent<Info_Active_Skill>().Check_LevelUp_Able();
        }
    }

    /// <summary>
    /// Puts the extra buttons back into their hidden start state, clears the purchase count, hides
    /// all skill panels and closes through ExitManager.
    /// </summary>
    public void ClosePopup(GameObject popup)
    {
        for (int i = 1; i < btn_Transcendence.Count; i++)
        {
            btn_Transcendence[i].transform.DOLocalMoveY(255f, 0.2f);
            btn_Transcendence[i].SetActive(false);
        }
        btn_Transcendence_Count = 0;

        m_Daeng_Skill.SetActive(false);
        m_Beagle_Skill.SetActive(false);
        m_French_Skill.SetActive(false);
        m_Schnauzer_Skill.SetActive(false);
        ExitManager.instance.ClosePopup();
    }

}

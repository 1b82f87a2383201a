/*
 * Builds and drives a panel listing four dog characters, each with name, level, attack, HP and
 * level-up cost. Initialize_UI_CharList must run first: it creates the entries from a prefab,
 * fills them from DogDataJson and each dog's DaengStatus, and stores them in m_charList, which
 * every later method indexes. _Button_UI_CharList slides the panel in or out with DOTween and
 * keeps GameManager.CurUI in step. While the panel is open (onChar), Update reprices every entry
 * each frame with Char_LevelUp_Gold, using the level step chosen through _Select_LevelUp, and
 * swaps each button's sprite by affordability.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_CharList : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake. Other scripts reach the panel through it.
    /// </summary>
    public static UI_CharList instance;

    [Header("UI")]
    public GameObject m_UI_CharList;
    public GameObject m_UI_CharList_Info;
    public Sprite[] m_UI_Icons;
    public GameObject m_UI_Text;
    public Image m_UI_Icon;
    public Image m_Gold_Icon;
    public GameObject notice_badge;

    [Header("CharList")]
    public GameObject p_charList;
    public Transform charList_Panel;
    /// <summary>
    /// Filled by Initialize_UI_CharList in dog index order, so entry i matches dogDataList[i] and
    /// m_Dogs[i].
    /// </summary>
    public List<GameObject> m_charList;
    public Sprite[] m_Sprite_Icon;
    public Sprite[] m_Sprite_Btn;

    [Header("Select Level Up")]
    public int m_LevelCount;
    public Sprite[] m_Sprite_LevelBtn;
    public List<GameObject> Btn_SelectLevelUp;
    /// <summary>
    /// True while the panel is open. It gates the per-frame repricing in Update.
    /// </summary>
    bool onChar;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            // A duplicate destroys its whole GameObject, not just this component, so the first
            // instance stays the only one.
            Destroy(this.gameObject);
        }
    }

    void Start()
    {

    }

    void Update()
    {
        if (onChar)
        {
            // Runs every frame while the panel is open, so displayed costs follow gold and level
            // changes without explicit refresh calls.
            Check_LevelupAble();
        }
    }

    #region Initialize
    public void Initialize_UI_CharList()
    {
        // Resets the level step to 1, matching button 0, which is disabled a few lines below.
        m_LevelCount = 1;
        onChar = false;
        notice_badge.SetActive(false);

        for (int i = 0; i < 4; i++)
        {
            GameObject char_List = Instantiate(p_charList);
            char_List.transform.SetParent(charList_Panel);
            char_List.transform.localScale = Vector3.one;
            char_List.GetComponent<Button_CharList>().m_Icon.sprite = m_Sprite_Icon[i];
            char_List.GetComponent<Button_CharList>().index = i;

            char_List.GetComponent<Button_CharList>().t_Name.text = DogDataJson.instance.dogDataList[i].ch_name + " Lv." +
                                                                    DogDataJson.instance.dogDataList[i].ch_level;
            char_List.GetComponent<Button_CharList>().t_Transcendence_LV.text = ("+") + DogDataJson.instance.dogDataList[i].ch_transcendence_level;
            // A transcendence of 1000 gives "+1000" (5 characters) and the smaller size 23. "+999"
            // keeps 28.
            if (char_List.GetComponent<Button_CharList>().t_Transcendence_LV.text.Length >= 5)
            {
                char_List.GetComponent<Button_CharList>().t_Transcendence_LV.fontSize = 23;
            }
            else
            {
                char_List.GetComponent<Button_CharList>().t_Transcendence_LV.fontSize = 28;
            }

            double dog_Atk = DaengDaengScript.instance.m_Dogs[i].GetComponent<DaengStatus>().m_atk;
            char_List.GetComponent<Button_CharList>().t_Atk.text =
                                                    Value.ValueChange.ConvertValue(dog_Atk.ToString("F0"));

            double dog_HP = DaengDaengScript.instance.m_Dogs[i].GetComponent<DaengStatus>().m_maxHP;
            char_List.GetComponent<Button_CharList>().t_Hp.text =
                                                    Value.ValueChange.ConvertValue(dog_HP.ToString("F0"));

            // Stores the numeric cost alongside its text, because the affordability checks compare
            // n_Gold, not the label.
            char_List.GetComponent<Button_CharList>().n_Gold = Char_LevelUp_Gold(i);
            char_List.GetComponent<Button_CharList>().t_Gold.text = Value.ValueChange.ConvertValue(char_List.GetComponent<Button_CharList>().n_Gold.ToString("F0"));
            char_List.GetComponent<Button_CharList>().TextLengthToIcon();

            if (DogDataJson.instance.dogDataList[i].ch_get == 1)
            {
                char_List.GetComponent<Button_CharList>().char_Lock.SetActive(false);
            }
            else
            {
                // The unlock label shows i * 3 as the stage number, so entry 2 reads 6. For
                // unlocked dogs the lock overlay is hidden instead.
                char_List.GetComponent<Button_CharList>().Lock_Text.text = (i * 3).ToString("F0") + " 스테이지 이후 잠금해제";
            }

            m_charList.Add(char_List);
        }

        // A zero-duration tween snaps the panel to y -1500, the same position the close branch
        // uses, so the panel starts closed.
        m_UI_CharList.transform.DOLocalMoveY(-1500f, 0f);

        for (int i = 0; i < Btn_SelectLevelUp.Count; i++)
        {
            Btn_SelectLevelUp[i].GetComponent<Button>().interactable = true;
        }
        // Level step 1 is the initial selection, so its button starts disabled like the selected
        // button in _Select_LevelUp.
        Btn_SelectLevelUp[0].GetComponent<Button>().interactable = false;

        // Registers the panel with GameManager's menu list. GameManager's CurUI handling below
        // works on these panels.
        GameManager.instance.m_Menu_UI.Add(m_UI_CharList);
    }
    #endregion

    #region OnClickButton
    public void _Button_UI_CharList()
    {
        // Clicks are ignored until GameManager's delay has run out. Each accepted click restarts
        // it through _UI_DelayTime at the end.
        if (GameManager.instance.m_UI_DelayTime <= 0)
        {
            MainSoundManager.instance._UI_Btn_Sound();
            if (GameManager.instance.CurUI == null)
            {
                m_UI_Icon.sprite = m_UI_Icons[1];
                m_UI_Text.SetActive(false);

                // Killing earlier tweens first stops a pending close callback from deactivating
                // the panel after it reopens. Killed tweens do not fire OnComplete.
                m_UI_CharList.transform.DOKill();
                // CurUI becomes this panel only when the 0.2 s slide to y -335 finishes, through
                // _ActiveCurUI.
                m_UI_CharList.transform.DOLocalMoveY(-335f, 0.2f).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);

                m_UI_CharList.SetActive(true);

                onChar = true;
                notice_badge.SetActive(false);
            }
            else if (GameManager.instance.CurUI != null)
            {
                if (GameManager.instance.CurUI == m_UI_CharList)
                {
                    m_UI_Icon.sprite = m_UI_Icons[0];
                    m_UI_Text.SetActive(true);

                    m_UI_CharList.transform.DOKill();
                    // Closing is instant. CurUI is cleared at once, while deactivation happens in
                    // the completion callback _Button_UI_CharList_Off.
                    m_UI_CharList.transform.DOLocalMoveY(-1500f, 0f).OnComplete(_Button_UI_CharList_Off).SetEase(Ease.Linear);

                    onChar = false;
                    GameManager.instance.CurUI = null;
                    notice_badge.SetActive(false);
                }
                else if (GameManager.instance.CurUI != m_UI_CharList)
                {
                    m_UI_Icon.sprite = m_UI_Icons[1];
                    m_UI_Text.SetActive(false);

                    // Another panel is open: it snaps to -1500 and GameManager._Close_UI runs on
                    // completion, while this panel slides in the same way as the first branch.
                    GameManager.instance.CurUI.transform.DOKill();
                    GameManager.instance.CurUI.transform.DOLocalMoveY(-1500f, 0f).OnComplete(GameManager.instance._Close_UI);

                    m_UI_CharList.transform.DOKill();
                    m_UI_CharList.transform.DOLocalMoveY(-335f, 0.2f).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);

                    m_UI_CharList.SetActive(true);

                    onChar = true;
                    notice_badge.SetActive(false);
                }
            }
            GameManager.instance._UI_DelayTime();
        }
    }

    /// <summary>
    /// Completion callback of the close tween. It also clears onChar, so repricing stops.
    /// </summary>
    void _Button_UI_CharList_Off()
    {
        m_UI_CharList.SetActive(false);
        notice_badge.SetActive(false);
        onChar = false;
    }

    void _ActiveCurUI()
    {
        GameManager.instance.CurUI = m_UI_CharList;
    }

    public void _Button_UI_CharInfo(int index)
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Opening is skipped while the info popup is already active, so a second tap does not
        // restart its animation or reload its data.
        if (!m_UI_CharList_Info.activeInHierarchy)
        {
            // The popup is set to scale 0 before it is activated, so its first visible frame is
            // the start of the 0.2 s grow.
            m_UI_CharList_Info.transform.DOScale(0, 0f);
            m_UI_CharList_Info.SetActive(true);
            m_UI_CharList_Info.transform.DOScale(1f, 0.2f);
            // The UI_CharInfo calls load the chosen dog's data and reset the skill view to type 0
            // before ExitManager records the popup.
            UI_CharInfo.instance.Open_Infomaiton(index);
            UI_CharInfo.instance.Update_Infomation(index);
            UI_CharInfo.instance._Change_Skill_Type(0);

            ExitManager.instance.InsertPopup(m_UI_CharList_Info);
        }
    }
    #endregion

    #region Select Level Up
    public void _Select_LevelUp(int level)
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // m_LevelCount is stored even for values outside 1, 10 and 100. Those fall to default and
        // leave the button visuals unchanged.
        m_LevelCount = level;
        switch (level)
        {
            // Each case re-enables and recolours every button, then disables and highlights the
            // selected one: 1, 10 and 100 map to buttons 0, 1 and 2. New costs appear on the next
            // Update while the panel is open.
            case 1:
                for (int i = 0; i < Btn_SelectLevelUp.Count; i++)
                {
                    Btn_SelectLevelUp[i].GetComponent<Button>().interactable = true;
                    Btn_SelectLevelUp[i].GetComponentInChildren<Text>().DOColor(new Color32(204, 170, 119, 255), 0f);
                    Btn_SelectLevelUp[i].GetComponent<Image>().sprite = m_Sprite_LevelBtn[0];
                }
                Btn_SelectLevelUp[0].GetComponent<Button>().interactable = false;
                Btn_SelectLevelUp[0].GetComponentInChildren<Text>().DOColor(new Color32(87, 48, 37, 255), 0f);
                Btn_SelectLevelUp[0].GetComponent<Image>().sprite = m_Sprite_LevelBtn[1];
                break;
            case 10:
                for (int i = 0; i < Btn_SelectLevelUp.Count; i++)
                {
                    Btn_SelectLevelUp[i].GetComponent<Button>().interactable = true;
                    Btn_SelectLevelUp[i].GetComponentInChildren<Text>().DOColor(new Color32(204, 170, 119, 255), 0f);
                    Btn_SelectLevelUp[i].GetComponent<Image>().sprite = m_Sprite_LevelBtn[0];
                }
                Btn_SelectLevelUp[1].GetComponent<Button>().interactable = false;
                Btn_SelectLevelUp[1].GetComponentInChildren<Text>().DOColor(new Color32(87, 48, 37, 255), 0f);
                Btn_SelectLevelUp[1].GetComponent<Image>().sprite = m_Sprite_LevelBtn[1];
                break;
            case 100:
                for (int i = 0; i < Btn_SelectLevelUp.Count; i++)
                {
                    Btn_SelectLevelUp[i].GetComponent<Button>().interactable = true;
                    Btn_SelectLevelUp[i].GetComponentInChildren<Text>().DOColor(new Color32(204, 170, 119, 255), 0f);
                    Btn_SelectLevelUp[i].GetComponent<Image>().sprite = m_Sprite_LevelBtn[0];
                }
                Btn_SelectLevelUp[2].GetComponent<Button>().interactable = false;
                Btn_SelectLevelUp[2].GetComponentInChildren<Text>().DOColor(new Color32(87, 48, 37, 255), 0f);
                Btn_SelectLevelUp[2].GetComponent<Image>().sprite = m_Sprite_LevelBtn[1];
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The base price for the dog's current level and m_LevelCount is reduced by three discounts.
    /// Each discount is the base times a factor from treasure 9, the first beagle passive skill and
    /// French costume 11.
    /// </summary>
    double Char_LevelUp_Gold(int index)
    {
        double gold = Value.ValueCalculation.CalculationGold_LevelUp(DogDataJson.instance.dogDataList[index].ch_level, m_LevelCount);
        double gold_minus_treasure = gold * Value.ValueCalculation.Calculation_Treasure_Material_10_Decrease_Upgrade_Price(TreasureDataJson.instance.treasureList[9].treasure_lv);
        double gold_minus_upgrade_beagle = gold * Value.ValueCalculation.Calculation_Skill_Beagle_Passive_01_TimeCheat(CharSkillDataJson.instance.m_Passive_Beagle_List[0].skill_level);
        double gold_minus_upgrade_costume_french = gold * Value.ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold(CostumeDataJson.instance.Costume_03_French_List[11].costume_level);

        double n_Gold = 0;
        // With base 1000 and factors 0.1, 0.05 and 0, the result is 1000 - 100 - 50 - 0 = 850.
        n_Gold = gold - gold_minus_treasure - gold_minus_upgrade_beagle - gold_minus_upgrade_costume_french;
        // If the factors add up to 1 or more, the difference is zero or negative, and the price is
        // clamped to 1 gold.
        if (n_Gold <= 0)
        {
            n_Gold = 1;
        }

        return n_Gold;
    }
    #endregion

    /// <summary>
    /// Refreshes one entry's text and stored cost, for example after that dog levels up. The button
    /// sprite is left to Check_LevelupAble.
    /// </summary>
    public void UpdateCharList(int index)
    {
        m_charList[index].GetComponent<Button_CharList>().t_Name.text = DogDataJson.instance.dogDataList[index].ch_name + " Lv." +
                                                                DogDataJson.instance.dogDataList[index].ch_level;

        double dog_Atk = DaengDaengScript.instance.m_Dogs[index].GetComponent<DaengStatus>().m_atk;
        m_charList[index].GetComponent<Button_CharList>().t_Atk.text =
                                                Value.ValueChange.ConvertValue(dog_Atk.ToString("F0"));

        double dog_HP = DaengDaengScript.instance.m_Dogs[index].GetComponent<DaengStatus>().m_maxHP;
        m_charList[index].GetComponent<Button_CharList>().t_Hp.text =
                                                Value.ValueChange.ConvertValue(dog_HP.ToString("F0"));

        // The same price as Check_LevelupAble's, with the treasure, skill and costume discounts.
        m_charList[index].GetComponent<Button_CharList>().n_Gold = Char_LevelUp_Gold(index);
        m_charList[index].GetComponent<Button_CharList>().t_Gold.text = Value.ValueChange.ConvertValue(m_charList[index].GetComponent<Button_CharList>().n_Gold.ToString("F0"));
        m_charList[index].GetComponent<Button_CharList>().TextLengthToIcon();
    }

    public void Check_LevelUp_Notice()
    {
        for (int i = 0; i < DaengDaengScript.instance.m_Dogs.Count; i++)
        {
            // A badge needs an unlocked hero whose cost is at most the player's gold, as for the
            // button sprite. The loop runs over m_Dogs.Count, so m_charList and dogDataList must be
            // at least that long.
            if (DogDataJson.instance.dogDataList[i].ch_get == 1 &&
                m_charList[i].GetComponent<Button_CharList>().n_Gold <= UserDataScript.instance.Gold)
            {
                // The badge is only ever switched on here. Clearing it is left to
                // Check_LevelupAble and the panel button handlers.
                notice_badge.SetActive(true);
                // The tutorial opens only while the last entry of Tuto_Data_02 still has
                // tutorial_get 0. The check repeats for each qualifying dog in the loop.
                if (TutorialDataJson.instance.Tuto_Data_02[TutorialDataJson.instance.Tuto_Data_02.Count - 1].tutorial_get == 0)
                {
                    UI_Tutorial.instance.Open_Tutorial(1);
                }
            }
        }
    }

    /// <summary>
    /// Unlike Check_LevelUp_Notice, this check ignores the lock state and compares only cost
    /// against gold.
    /// </summary>
    void Check_LevelupAble()
    {
        for (int i = 0; i < m_charList.Count; i++)
        {
            // The cost is computed once for the label and again for n_Gold, so both reflect the
            // same inputs within this frame.
            m_charList[i].GetComponent<Button_CharList>().t_Gold.text = Value.ValueChange.ConvertValue(Char_LevelUp_Gold(i).ToString("F0"));
            m_charList[i].GetComponent<Button_CharList>().TextLengthToIcon();
            m_charList[i].GetComponent<Button_CharList>().n_Gold = Char_LevelUp_Gold(i);

            if (m_charList[i].GetComponent<Button_CharList>().n_Gold > UserDataScript.instance.Gold)
            {
                // Sprite 0 marks an unaffordable entry and sprite 1 an affordable one. The
                // comparison uses the freshly stored n_Gold.
                m_charList[i].GetComponent<Button_CharList>().m_Btn.sprite = m_Sprite_Btn[0];

            }
            else
            {
                m_charList[i].GetComponent<Button_CharList>().m_Btn.sprite = m_Sprite_Btn[1];
            }
        }

        // Indices 0 to 3 are hard-coded, so at least four entries must exist. The badge is cleared
        // only when no entry is affordable, locked entries included.
        if (m_charList[0].GetComponent<Button_CharList>().n_Gold > UserDataScript.instance.Gold &&
            m_charList[1].GetComponent<Button_CharList>().n_Gold > UserDataScript.instance.Gold &&
            m_charList[2].GetComponent<Button_CharList>().n_Gold > UserDataScript.instance.Gold &&
            m_charList[3].GetComponent<Button_CharList>().n_Gold > UserDataScript.instance.Gold)
        {
            notice_badge.SetActive(false);
        }
    }
}

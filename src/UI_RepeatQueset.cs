/*
 * Keeps one active repeat quest, chosen at random from RepeatQuestDataJson, and drives a side
 * panel that shows its progress and reward. The active quest is the entry whose re_quest_check is
 * 1, and request holds its index. Count_Repeat_Quest adds progress, and Check_Repeat_Quest
 * refreshes the button, text and reward and saves after every change. Claiming the reward grants
 * gems and rolls a new quest. The panel slides between two x positions, and it cannot be closed
 * while a reward is waiting.
 */
using DG.Tweening;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class UI_RepeatQueset : MonoBehaviour
{
    public static UI_RepeatQueset instance;

    // 반복 퀘스트 표의 줄 번호 (4, 5 레벨업은 DefineData.RepeatQuestRequest, 6, 7 탭 스킬)
    public enum Repeat_Request_Type
    {
        Kill_Monster = 0,
        Kill_Monster_Success = 1,
        Stage_Clear = 2,
        Stage_Clear_Success = 3,
    }

    public GameObject m_UI_Repaet_Quest;
    public Image m_Icon_Repeat_Quest_Arrow;
    /// <summary>
    /// Whether the panel is slid out. Action_Repeat_Quest_Arrow reads it to decide which way to
    /// toggle.
    /// </summary>
    bool isOpen = false;

    public Text m_Text_Repeat_Quest_Info;
    public Text m_Text_Repeat_Quest_Reward;
    public Button m_Button_Repeat_Quest;

    public Sprite[] m_Button_Repeat_Quest_Sprites;

    /// <summary>
    /// Reward of the active quest, cached by Check_Repeat_Quest for Complete_Repeat_Quest.
    /// </summary>
    private int m_reward;
    /// <summary>
    /// -1 means no quest is chosen yet. Count_Repeat_Quest indexes with it, so
    /// Initialize_Repeat_Quest must run first.
    /// </summary>
    public int request = -1;

    bool isQuest = false;
    /// <summary>
    /// True while progress has reached the maximum. It blocks Close_Repeat_Quest and mutes the open
    /// sound.
    /// </summary>
    bool isComplete = false;

    #region Initialize
    // Start is called before the first frame update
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

    private void Start()
    {
        
    }

    public void Initialize_Repeat_Quest()
    {
        // If more than one entry is flagged, the last flagged index wins.
        for (int i = 0; i < RepeatQuestDataJson.instance.List_Repeat_Quests.Count; i++)
        {
            if (RepeatQuestDataJson.instance.List_Repeat_Quests[i].re_quest_check == 1)
            {
                request = i;
            }
        }
        // No flagged entry exists, so a fresh quest is rolled. It then gets checked again by the
        // line after this block.
        if (request == -1)
        {
            New_Repeat_Quest();
        }


        Check_Repeat_Quest();

        // DOKill stops any slide still running, so this move does not compete with an earlier one.
        m_UI_Repaet_Quest.transform.DOKill();
        m_UI_Repaet_Quest.transform.DOLocalMoveX(-200.0f, 0.5f);

        m_Icon_Repeat_Quest_Arrow.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        isOpen = true;
    }
    #endregion

    #region Action Repeat Quest

    private void New_Repeat_Quest()
    {
        // The integer overload excludes the upper bound, so the result is always a valid list
        // index. The same quest can come up again.
        request = UnityEngine.Random.Range(0, RepeatQuestDataJson.instance.List_Repeat_Quests.Count);

        // All progress and flags are cleared so that exactly one entry ends up flagged.
        for (int i = 0; i < RepeatQuestDataJson.instance.List_Repeat_Quests.Count; i++)
        {
            RepeatQuestDataJson.instance.List_Repeat_Quests[i].re_quest_value = 0;
            RepeatQuestDataJson.instance.List_Repeat_Quests[i].re_quest_check = 0;
        }

        RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_check = 1;
        Check_Repeat_Quest();
    }

    public void Count_Repeat_Quest(int count)
    {
        RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_value += count;
        // Progress is capped at the maximum. For example, value 8, max 10 and count 5 give 13,
        // which is stored as 10.
        if(RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_value >= RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_max_value)
        {
            RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_value = RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_max_value;
        }
        Check_Repeat_Quest();
    }

    private void Check_Repeat_Quest()
    {
        // Reaching the maximum enables the claim button, switches it to sprite 1 and slides the
        // panel open.
        if (RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_value >= RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_max_value)
        {
            m_Button_Repeat_Quest.GetComponent<Button>().enabled = true;
            m_Button_Repeat_Quest.GetComponent<Image>().sprite = m_Button_Repeat_Quest_Sprites[1];
            isComplete = true;
            // Because isComplete is already true here, Open_Repeat_Quest opens the panel without a
            // click sound.
            Open_Repeat_Quest();
        }
        else
        {
            isComplete = false;
            m_Button_Repeat_Quest.GetComponent<Button>().enabled = false;
            m_Button_Repeat_Quest.GetComponent<Image>().sprite = m_Button_Repeat_Quest_Sprites[0];
        }
        // For example, name "X", value 3 and max 10 display as "X" on one line and "( 3 / 10 )" on
        // the next.
        m_Text_Repeat_Quest_Info.text = RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_name + "\n( " + (RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_value).ToString() + " / " + (RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_max_value).ToString() + " )";

        m_reward = RepeatQuestDataJson.instance.List_Repeat_Quests[request].re_quest_reward;
        m_Text_Repeat_Quest_Reward.text = m_reward.ToString();

        // Saving here means every progress change and every new quest is persisted.
        RepeatQuestDataJson.instance.Save_Json_Repeat_Quest();
    }

    public void Complete_Repeat_Quest()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // A pooled ruby effect starts at a fixed panel position and is given the target point and
        // reward amount.
        GameObject Ruby = Pooling_Item.instance.GetPooled_Item_GetRuby();
        Ruby.transform.localPosition = new Vector2(-95.0f, 200.0f);
        Ruby.SetActive(true);
        Ruby.GetComponent<GetRubyEffect>().Init_Effect(new Vector2(-7.5f, 415.0f), m_reward);

        // Update_Add_Gem adds to the balance and saves the user data itself.
        UserDataScript.instance.Update_Add_Gem(m_reward);
        Vector2 ToAt = new Vector2(0, 580.0f);
        GameObject TapFont = Pooling_DamageFont.instance.GetPooled_GoldFont();
        TapFont.GetComponent<TapGoldFont>().Init_Font(m_reward, ToAt);
        TapFont.SetActive(true);

        // Rolling a new quest clears the old progress, and its check resets isComplete and the
        // button state.
        New_Repeat_Quest();
    }

    public void Action_Repeat_Quest_Arrow()
    {
        if (isOpen)
        {
            Close_Repeat_Quest();
        }
        else if (!isOpen)
        {
            Open_Repeat_Quest();
        }
    }

    public void Open_Repeat_Quest()
    {
        // The sound plays only for user-driven opens. Opens triggered by completion stay silent.
        if (!isComplete)
        {
            MainSoundManager.instance._UI_Btn_Sound();
        }

        m_UI_Repaet_Quest.transform.DOKill();
        m_UI_Repaet_Quest.transform.DOLocalMoveX(-200.0f, 0.5f);

        m_Icon_Repeat_Quest_Arrow.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        isOpen = true;
    }

    public void Close_Repeat_Quest()
    {
        // While a reward is unclaimed, the whole close is skipped and the panel stays at x = -200.
        if (!isComplete)
        {
            MainSoundManager.instance._UI_Btn_Sound();

            m_UI_Repaet_Quest.transform.DOKill();
            m_UI_Repaet_Quest.transform.DOLocalMoveX(-520.0f, 0.5f);

            m_Icon_Repeat_Quest_Arrow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            isOpen = false;
        }
    }
    #endregion
}

/*
 * Drives one row of a quest list popup. It picks the active step of one of nine quest chains held
 * in lists on QuestDataJson, shows that step's name, progress and gem reward, and advances the
 * chain when the reward is claimed. Init_Quest_Data loads the row for a category index, and
 * Quest_Reward_Get pays out and moves to the next step; both then call GaugeCheck and
 * TextLengthToIcon. GaugeCheck fills the bar, sets isClear, rebuilds the popup's shared notice
 * icon from every row's isClear, writes quest_count_Value back into the current list entry and
 * saves the quest JSON. In each chain, quest_check 1 marks the current step and 2 marks a claimed
 * one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each instance is one row. Together, quest_index and quest_level address the list entry this row
/// mirrors. Both must be valid before GaugeCheck runs, because GaugeCheck indexes the selected list
/// with quest_level.
/// </summary>
public class QuestListData : MonoBehaviour
{
    /// <summary>
    /// Category selector from 0 to 8. It picks one QuestDataJson list in every switch below, and
    /// the values 2 and 3 also change how the progress text is formatted. Any other value matches
    /// no case, so nothing is loaded or written back, but GaugeCheck still saves.
    /// </summary>
    public int quest_index;
    /// <summary>
    /// Position of the displayed entry in the selected list. GaugeCheck writes progress to this
    /// index, so it must stay in range. After the last step is claimed, it stays on that final
    /// entry.
    /// </summary>
    public int quest_level;

    public Image quest_Icon;
    public Text quest_Name_Text;
    /// <summary>
    /// Target for the gauge. It is loaded from the entry's quest_max_value and replaced with the
    /// next entry's value when the chain advances.
    /// </summary>
    public double quest_count_MaxValue;
    /// <summary>
    /// Current progress. Init_Quest_Data loads it from the entry, but Quest_Reward_Get does not
    /// reload it, so the count carries over into the next step. GaugeCheck copies it back into the
    /// entry at quest_level.
    /// </summary>
    public double quest_count_Value;
    public Image quest_count_Gauge;
    public Text quest_count_Text;

    /// <summary>
    /// Gem amount that is shown and paid out. Its string form also drives the icon offset in
    /// TextLengthToIcon.
    /// </summary>
    public int quest_reward;
    public Image quest_reward_Icon;
    public Text quest_reward_Text;

    /// <summary>
    /// Needs at least two sprites. Index 0 is applied while the gauge is below full, and index 1
    /// once it reaches full.
    /// </summary>
    public Sprite[] quest_reward_Sprite;
    /// <summary>
    /// Stays visible while steps remain. Both Init_Quest_Data and Quest_Reward_Get hide it and show
    /// quest_complete_Button once the chain's last entry is claimed; nothing here switches them
    /// back.
    /// </summary>
    public GameObject quest_reward_Button;
    public GameObject quest_complete_Button;

    /// <summary>
    /// True only when the gauge is full and the chain's last entry is not yet claimed. Every row's
    /// GaugeCheck reads this flag through UI_Popup_Quest's list to decide whether the shared notice
    /// is shown.
    /// </summary>
    public bool isClear;

    /// <summary>
    /// Empty; a row shows nothing meaningful until Init_Quest_Data is called.
    /// </summary>
    void Start()
    {
       
    }

    /// <summary>
    /// Loads the display for the category `index` from its QuestDataJson list, swaps to the
    /// finished buttons if the whole chain is claimed, and then refreshes the gauge and icon. The
    /// scan visits every entry instead of stopping at the first match, so if several entries have
    /// quest_check 1, the last of them wins. If no entry has check 1 and the last entry is not 2,
    /// the fields keep whatever values they held before.
    /// </summary>
    public void Init_Quest_Data(int index)
    {
        quest_index = index;
        // Set only on the branch that runs when the chain's final entry is already claimed. After
        // the switch, it decides whether the buttons are swapped.
        bool isNoHaveQuest = false;

        switch (index)
        {
            // Every case runs this same scan over its own list. An entry with quest_check 1 is
            // loaded. Otherwise, if the list's last entry is 2, the current entry is loaded
            // anyway; the test looks at the last entry rather than entry i, so it holds on every
            // such pass and the final pass leaves the last entry shown. Example: with checks 2, 2,
            // 2, entries 0, 1 and 2 are loaded in turn, ending with quest_level 2.
            case 0:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_01_Char_Get.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_check == 1)
                    {
                        // Remembered so that GaugeCheck writes progress back into this same entry.
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_reward;
                        // The reward text is set here so that TextLengthToIcon, called at the end,
                        // positions the icon for this amount.
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_01_Char_Get[QuestDataJson.instance.List_Quest_01_Char_Get.Count - 1].quest_check == 2)
                    {
                        // Reached on every non-active pass once the last entry is 2, so the flag
                        // ends up true even though later passes overwrite the loaded fields.
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }

                }
                break;
            // Same scan over List_Quest_02_Stage_Clear. An empty list never enters the loop body,
            // so no field changes and the Count - 1 lookup is never made.
            case 1:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_02_Stage_Clear.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_02_Stage_Clear[QuestDataJson.instance.List_Quest_02_Stage_Clear.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
            // Same scan over List_Quest_03_Gold_Get. GaugeCheck formats this category's counts
            // through ConvertValue.
            case 2:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_03_Gold_Get.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_03_Gold_Get[QuestDataJson.instance.List_Quest_03_Gold_Get.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
            // Same scan over List_Quest_04_Soulstone_Get, which also uses ConvertValue formatting
            // in GaugeCheck.
            case 3:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_04_Soulstone_Get.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_04_Soulstone_Get[QuestDataJson.instance.List_Quest_04_Soulstone_Get.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
            // Same scan over List_Quest_05_TapSkill_Use; its counts are printed as raw numbers.
            case 4:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_05_TapSkill_Use.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_05_TapSkill_Use[QuestDataJson.instance.List_Quest_05_TapSkill_Use.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
            // Same scan over List_Quest_06_Kill_Monster.
            case 5:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_06_Kill_Monster.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_06_Kill_Monster[QuestDataJson.instance.List_Quest_06_Kill_Monster.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
            // Same scan over List_Quest_07_Reset_Count.
            case 6:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_07_Reset_Count.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_07_Reset_Count[QuestDataJson.instance.List_Quest_07_Reset_Count.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
            // Same scan over List_Quest_08_Dungeon_Count.
            case 7:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_08_Dungeon_Count.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_08_Dungeon_Count[QuestDataJson.instance.List_Quest_08_Dungeon_Count.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
            // Same scan over List_Quest_09_View_Ads; this is the highest index that any switch
            // handles.
            case 8:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_09_View_Ads.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_check == 1)
                    {
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                    else if (QuestDataJson.instance.List_Quest_09_View_Ads[QuestDataJson.instance.List_Quest_09_View_Ads.Count - 1].quest_check == 2)
                    {
                        isNoHaveQuest = true;
                        quest_level = i;

                        quest_Name_Text.text = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_name;
                        quest_count_MaxValue = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_max_value;
                        quest_count_Value = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_value;
                        quest_reward = QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_reward;
                        quest_reward_Text.text = quest_reward.ToString();
                    }
                }
                break;
        }

        // A fully claimed chain hides the claim button and shows the completed marker. When the
        // flag is false, both objects keep their current active states.
        if (isNoHaveQuest)
        {
            quest_reward_Button.SetActive(false);
            quest_complete_Button.SetActive(true);
        }

        // Must come after the switch: GaugeCheck reads quest_level and the count fields set above,
        // and it writes the count back and saves.
        GaugeCheck();

        TextLengthToIcon();
    }

    /// <summary>
    /// Refreshes the progress bar and counter text, decides isClear, updates the popup's shared
    /// notice from all rows, and then stores quest_count_Value into the current entry and saves. It
    /// is public and relies on quest_index and quest_level already pointing at a valid entry.
    /// </summary>
    public void GaugeCheck()
    {
        // The ratio is computed in float; for example, 3 of 10 gives 0.3. Because the division is
        // floating point, a max of 0 yields Infinity, or NaN when the value is also 0, instead of
        // throwing.
        var fill_V = (float)quest_count_Value / (float)quest_count_MaxValue;
        quest_count_Gauge.fillAmount = fill_V;

        // Categories 2 and 3 turn both counts into whole-number strings ("F0" rounds away
        // decimals) and pass them through Value.ValueChange.ConvertValue. Other categories print
        // the raw doubles, for example "3 / 10".
        if (quest_index == 2 || quest_index == 3)
        {
            quest_count_Text.text = Value.ValueChange.ConvertValue(quest_count_Value.ToString("F0")) + " / " + Value.ValueChange.ConvertValue(quest_count_MaxValue.ToString("F0"));
        }
        else
        {
            quest_count_Text.text = quest_count_Value.ToString() + " / " + quest_count_MaxValue.ToString();
        }

        // A full gauge enables the claim button. fill_V is not clamped, so a count past the max,
        // such as 12 of 10 giving 1.2, still counts as full.
        if (fill_V >= 1)
        {
            quest_reward_Button.GetComponent<Image>().sprite = quest_reward_Sprite[1];
            quest_reward_Button.GetComponent<Button>().enabled = true;

            // isClear is true unless the chain's last entry already has quest_check 2. A finished
            // chain whose carried-over count still fills the gauge therefore does not raise the
            // notice. Each case indexes Count - 1 of its own list, so that list must not be empty.
            switch (quest_index)
            {
                case 0:
                    if (QuestDataJson.instance.List_Quest_01_Char_Get[QuestDataJson.instance.List_Quest_01_Char_Get.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 1:
                    if (QuestDataJson.instance.List_Quest_02_Stage_Clear[QuestDataJson.instance.List_Quest_02_Stage_Clear.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 2:
                    if (QuestDataJson.instance.List_Quest_03_Gold_Get[QuestDataJson.instance.List_Quest_03_Gold_Get.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 3:
                    if (QuestDataJson.instance.List_Quest_04_Soulstone_Get[QuestDataJson.instance.List_Quest_04_Soulstone_Get.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 4:
                    if (QuestDataJson.instance.List_Quest_05_TapSkill_Use[QuestDataJson.instance.List_Quest_05_TapSkill_Use.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 5:
                    if (QuestDataJson.instance.List_Quest_06_Kill_Monster[QuestDataJson.instance.List_Quest_06_Kill_Monster.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 6:
                    if (QuestDataJson.instance.List_Quest_07_Reset_Count[QuestDataJson.instance.List_Quest_07_Reset_Count.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 7:
                    if (QuestDataJson.instance.List_Quest_08_Dungeon_Count[QuestDataJson.instance.List_Quest_08_Dungeon_Count.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
                case 8:
                    if (QuestDataJson.instance.List_Quest_09_View_Ads[QuestDataJson.instance.List_Quest_09_View_Ads.Count - 1].quest_check == 2)
                    {
                        isClear = false;
                    }
                    else
                    {
                        isClear = true;
                    }
                    break;
            }
        }
        else
        {
            // Below full, the row shows the first sprite and disables the button. isClear is
            // cleared so the notice loop does not count this row.
            quest_reward_Button.GetComponent<Image>().sprite = quest_reward_Sprite[0];
            quest_reward_Button.GetComponent<Button>().enabled = false;

            isClear = false;
        }

        // Rebuilds the shared notice from every registered row. The first row with isClear sets
        // icon 1, shows the notice and stops the loop; each earlier non-clear row sets icon 0 and
        // hides it. The result is on if any row is clear and off otherwise, and an empty list
        // leaves both unchanged. This row's isClear was just updated above, while other rows use
        // the value from their last GaugeCheck. Every list element needs a QuestListData component
        // for the read to succeed.
        for (int i = 0; i < UI_Popup_Quest.instance.m_List_Quest.Count; i++)
        {
            if (UI_Popup_Quest.instance.m_List_Quest[i].GetComponent<QuestListData>().isClear)
            {
                UI_Popup_Quest.instance.quest_icon.GetComponent<Image>().sprite = UI_Popup_Quest.instance.quest_icons[1];
                UI_Popup_Quest.instance.quest_notice.SetActive(true);
                break;
            }
            else
            {
                UI_Popup_Quest.instance.quest_icon.GetComponent<Image>().sprite = UI_Popup_Quest.instance.quest_icons[0];
                UI_Popup_Quest.instance.quest_notice.SetActive(false);
            }
        }
        // Copies progress into the entry at quest_level so that the save below persists it. After
        // Quest_Reward_Get advances, this is where the carried-over count is stored on the new
        // step.
        switch (quest_index)
        {
            case 0:
                QuestDataJson.instance.List_Quest_01_Char_Get[quest_level].quest_value = quest_count_Value;
                break;
            case 1:
                QuestDataJson.instance.List_Quest_02_Stage_Clear[quest_level].quest_value = quest_count_Value;
                break;
            case 2:
                QuestDataJson.instance.List_Quest_03_Gold_Get[quest_level].quest_value = quest_count_Value;
                break;
            case 3:
                QuestDataJson.instance.List_Quest_04_Soulstone_Get[quest_level].quest_value = quest_count_Value;
                break;
            case 4:
                QuestDataJson.instance.List_Quest_05_TapSkill_Use[quest_level].quest_value = quest_count_Value;
                break;
            case 5:
                QuestDataJson.instance.List_Quest_06_Kill_Monster[quest_level].quest_value = quest_count_Value;
                break;
            case 6:
                QuestDataJson.instance.List_Quest_07_Reset_Count[quest_level].quest_value = quest_count_Value;
                break;
            case 7:
                QuestDataJson.instance.List_Quest_08_Dungeon_Count[quest_level].quest_value = quest_count_Value;
                break;
            case 8:
                QuestDataJson.instance.List_Quest_09_View_Ads[quest_level].quest_value = quest_count_Value;
                break;
        }
        // Saves on every call, so each gauge refresh also rewrites the quest data.
        QuestDataJson.instance.Save_Json_Quest();
    }

    /// <summary>
    /// Claims the current step. It adds quest_reward gems, plays the ruby and number effects, marks
    /// the chain's first quest_check 1 entry as 2 and activates the next entry, then refreshes
    /// through GaugeCheck, which saves. The gems and effects run first and do not depend on an
    /// active entry being found.
    /// </summary>
    public void Quest_Reward_Get()
    {
        // Pays the reward of the step being claimed. This must happen before the switch, which
        // replaces quest_reward with the next step's amount.
        UserDataScript.instance.Update_Add_Gem(quest_reward);

        // Takes a pooled ruby effect, resets it to its parent's origin, activates it and starts it
        // toward (-105, 615) with the reward amount.
        GameObject eff = Pooling_Item.instance.GetPooled_Item_GetRuby();
        eff.transform.localPosition = Vector3.zero;
        eff.SetActive(true);
        eff.GetComponent<GetRubyEffect>().Init_Effect(new Vector2(-105, 615), quest_reward);

        // The floating number appears at (0, 580) and shows the same reward amount.
        Vector2 v = new Vector2(0, 500 + 80);
        var go = Pooling_DamageFont.instance.GetPooled_GoldFont();
        go.GetComponent<TapGoldFont>().Init_Font(quest_reward, v);
        go.SetActive(true);

        // Set when the claimed step was the last one in its chain.
        bool isComplete = false;
        switch (quest_index)
        {
            // Only the first entry with quest_check 1 is processed, then the loop breaks, so one
            // claim advances exactly one step. Example with 3 entries where entry 0 is claimed and
            // entry 1 is active: entry 1 becomes 2, entry 2 becomes 1, and quest_level becomes 2.
            // Claiming again marks entry 2 as 2; nextData 3 is not below Count 3, so isComplete is
            // set.
            case 0:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_01_Char_Get.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_01_Char_Get[i].quest_check = 2;

                        int nextData = i + 1;
                        int q_count = QuestDataJson.instance.List_Quest_01_Char_Get.Count;

                        // Logs the next index and the list size; only this category logs.
                        Debug.Log("Next Quest : " + nextData);
                        Debug.Log("Quest Count : " + q_count);

                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_01_Char_Get[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_01_Char_Get[nextData].quest_name;
                            // Only the name, max and reward come from the next entry;
                            // quest_count_Value is left as it was. For example, a count of 10
                            // against a new max of 25 shows a 0.4 gauge at once.
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_01_Char_Get[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_01_Char_Get[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            // quest_level stays on the claimed last entry. GaugeCheck then writes
                            // to that entry, sees its check is 2 and clears isClear.
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_02_Stage_Clear, without logging. If no entry has check
            // 1, the loop ends with no change.
            case 1:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_02_Stage_Clear.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_02_Stage_Clear[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_02_Stage_Clear.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_02_Stage_Clear[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_02_Stage_Clear[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_02_Stage_Clear[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_02_Stage_Clear[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_03_Gold_Get; the carried count is then shown through
            // ConvertValue.
            case 2:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_03_Gold_Get.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_03_Gold_Get[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_03_Gold_Get.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_03_Gold_Get[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_03_Gold_Get[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_03_Gold_Get[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_03_Gold_Get[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_04_Soulstone_Get.
            case 3:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_04_Soulstone_Get.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_04_Soulstone_Get[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_04_Soulstone_Get.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_04_Soulstone_Get[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_04_Soulstone_Get[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_04_Soulstone_Get[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_04_Soulstone_Get[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_05_TapSkill_Use.
            case 4:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_05_TapSkill_Use.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_05_TapSkill_Use[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_05_TapSkill_Use.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_05_TapSkill_Use[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_05_TapSkill_Use[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_05_TapSkill_Use[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_05_TapSkill_Use[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_06_Kill_Monster.
            case 5:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_06_Kill_Monster.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_06_Kill_Monster[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_06_Kill_Monster.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_06_Kill_Monster[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_06_Kill_Monster[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_06_Kill_Monster[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_06_Kill_Monster[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_07_Reset_Count.
            case 6:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_07_Reset_Count.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_07_Reset_Count[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_07_Reset_Count.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_07_Reset_Count[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_07_Reset_Count[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_07_Reset_Count[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_07_Reset_Count[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_08_Dungeon_Count.
            case 7:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_08_Dungeon_Count.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_08_Dungeon_Count[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_08_Dungeon_Count.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_08_Dungeon_Count[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_08_Dungeon_Count[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_08_Dungeon_Count[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_08_Dungeon_Count[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
            // Same advance for List_Quest_09_View_Ads.
            case 8:
                for (int i = 0; i < QuestDataJson.instance.List_Quest_09_View_Ads.Count; i++)
                {
                    if (QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_check == 1)
                    {
                        QuestDataJson.instance.List_Quest_09_View_Ads[i].quest_check = 2;

                        int nextData = i + 1;
                        var q_count = QuestDataJson.instance.List_Quest_09_View_Ads.Count;
                        if (nextData < q_count)
                        {
                            quest_level = nextData;
                            QuestDataJson.instance.List_Quest_09_View_Ads[nextData].quest_check = 1;
                            quest_Name_Text.text = QuestDataJson.instance.List_Quest_09_View_Ads[nextData].quest_name;
                            quest_count_MaxValue = QuestDataJson.instance.List_Quest_09_View_Ads[nextData].quest_max_value;
                            quest_reward = QuestDataJson.instance.List_Quest_09_View_Ads[nextData].quest_reward;
                            quest_reward_Text.text = quest_reward.ToString();
                        }
                        else
                        {
                            isComplete = true;
                        }
                        break;
                    }
                }
                break;
        }

        // Same button swap as in Init_Quest_Data. While steps remain, both buttons keep their
        // states.
        if (isComplete)
        {
            quest_reward_Button.SetActive(false);
            quest_complete_Button.SetActive(true);
        }

        // Must follow the switch, because it reads the new quest_level and max, writes the carried
        // count into the new entry and saves the changed quest_check values.
        GaugeCheck();

        TextLengthToIcon();
    }

    /// <summary>
    /// Moves the reward icon further left as the reward text grows, choosing the offset from the
    /// character count. Lengths not listed leave the icon where it was.
    /// </summary>
    public void TextLengthToIcon()
    {
        int length = quest_reward_Text.text.Length;

        string text = quest_reward_Text.text;
        // Text with a dot uses lengths 4 to 6 in steps of 9 units; otherwise lengths 1 to 3 use
        // steps of 5. The text this class writes comes from an int's ToString and has no dot, so
        // it takes the second table.
        if (text.Contains("."))
        {
            switch (length)
            {
                case 4:
                    quest_reward_Icon.transform.localPosition = new Vector2(-40, 0);
                    break;
                case 5:
                    quest_reward_Icon.transform.localPosition = new Vector2(-49, 0);
                    break;
                case 6:
                    quest_reward_Icon.transform.localPosition = new Vector2(-58, 0);
                    break;
            }
        }
        else
        {
            // Example: a reward of 50 gives "50", length 2, so the icon moves to x = -40. A reward
            // of 500 gives -45, and four or more digits match no case.
            switch (length)
            {
                case 1:
                    quest_reward_Icon.transform.localPosition = new Vector2(-35, 0);
                    break;
                case 2:
                    quest_reward_Icon.transform.localPosition = new Vector2(-40, 0);
                    break;
                case 3:
                    quest_reward_Icon.transform.localPosition = new Vector2(-45, 0);
                    break;
            }
        }
    }
}

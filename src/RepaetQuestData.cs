/*
 * Holds one RepaetQuestData record shaped like QuestData but with int progress values, either
 * defaulted to zeros and a null name or copied unchanged from the constructor.
 */
using UnityEngine;

public class RepaetQuestData
{
    public int index;
    public string re_quest_name;
    public int re_quest_max_value;
    public int re_quest_value;
    public int re_quest_reward;
    public int re_quest_check;

    public RepaetQuestData()
    {
        index = 0;
        re_quest_name = null;
        re_quest_max_value = 0;
        re_quest_value = 0;
        re_quest_reward = 0;
        re_quest_check = 0;
    }

    /// <summary>
    /// Arguments are stored as given, and nothing clamps value to m_value.
    /// </summary>
    public RepaetQuestData(int id, string name, int m_value, int value, int reward, int check)
    {
        index = id;
        re_quest_name = name;
        re_quest_max_value = m_value;
        re_quest_value = value;
        re_quest_reward = reward;
        re_quest_check = check;
    }
}

/*
 * Holds one quest's progress as public fields, with current and maximum values as doubles, either
 * defaulted to zeros and a null name or copied unchanged from the constructor.
 */
using UnityEngine;

public class QuestData
{
    public int index;
    public string quest_name;
    public double quest_max_value;
    public double quest_value;
    public int quest_reward;
    public int quest_check;

    public QuestData()
    {
        index = 0;
        quest_name = null;
        quest_max_value = 0;
        quest_value = 0;
        quest_reward = 0;
        quest_check = 0;
    }

    /// <summary>
    /// No check keeps value at or below m_value.
    /// </summary>
    public QuestData(int id, string name, double m_value, double value, int reward, int check)
    {
        index = id;
        quest_name = name;
        quest_max_value = m_value;
        quest_value = value;
        quest_reward = reward;
        quest_check = check;
    }
}

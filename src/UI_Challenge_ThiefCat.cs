/*
 * Level picker for the thief-cat challenge. It starts at the stored best level, or at 1 when none
 * is stored, and lets the player step between 1 and best+1. It recalculates and shows the reward
 * for each choice, and enters the dungeon with m_Type (1 by default) and the chosen level.
 */
using UnityEngine;
using UnityEngine.UI;
using CostumeStats;
using Value;

public class UI_Challenge_ThiefCat : MonoBehaviour
{
    [Header("LV")]
    public int m_selectLv;
    public Text m_selectLvText;
    public Text m_BestText;

    [Header("Reward")]
    public double m_Reward;
    public Text Reward_Text;
    public int m_Type = 1;

    public void Initialize_ChallengeList_ThiefCat()
    {
        m_BestText.text = UserDataScript.instance.m_ThiefCat_Bset.ToString();
        m_selectLv = UserDataScript.instance.m_ThiefCat_Bset;

        if(m_selectLv == 0)
            m_selectLv = 1;

        m_selectLvText.text = m_selectLv.ToString();
        m_Reward = ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(m_selectLv);
        Reward_Text.text = m_Reward.ToString("F0");
    }

    public void Lv_Prev()
    {
        if(m_selectLv > 1){
            m_selectLv--;
            m_selectLvText.text = m_selectLv.ToString();
            m_Reward = ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(m_selectLv);
            Reward_Text.text = m_Reward.ToString("F0");
        }
    }

    public void Lv_Next()
    {
        // The upper bound is best+1, so with a best of 4 the picker can go up to 5.
        if(UserDataScript.instance.m_ThiefCat_Bset + 1 > m_selectLv){
            m_selectLv++;
            m_selectLvText.text = m_selectLv.ToString();
            m_Reward = ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(m_selectLv);
            Reward_Text.text = m_Reward.ToString("F0");
        }
    }

    public void _Enter_Dungeon()
    {
        UI_ChallengeList.instance._Enter_Dungeon(m_Type, m_selectLv);
    }
}

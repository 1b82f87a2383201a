/*
 * Shows the tower challenge entry: the current floor from user data with an " F" suffix, and that
 * floor's reward from ValueCalculation with the first reward icon. Entering starts the dungeon at
 * that floor with m_Type.
 */
using UnityEngine;
using UnityEngine.UI;
using CostumeStats;
using Value;

public class UI_Challenge_Tower : MonoBehaviour
{
    public int m_Type;

    [Header("Lv")]
    public int m_curLv;
    public Text m_curLv_Text;

    [Header("Reward")]
    public Image Reward_Icon;
    public Sprite[] Reward_Icon_Sprites;
    public double m_Reward;
    public int m_Reward_Type;
    public Text Reward_Text;

    public void Initialize_ChallengeList_Tower()
    {
        m_curLv = UserDataScript.instance.m_Tower_Level;
        m_curLv_Text.text = m_curLv.ToString() + " F";

        // Change reward depen current challenge level.
        m_Reward = ValueCalculation.Calculation_Dungeon_Reward_01_Challenge_Tower(m_curLv);
        
        Reward_Icon.sprite = Reward_Icon_Sprites[0];
        // F0 shows the reward rounded to a whole number.
        Reward_Text.text = m_Reward.ToString("F0");
        
    }

    public void _Enter_Dungeon()
    {
        UI_ChallengeList.instance._Enter_Dungeon(m_Type, m_curLv);
    }
}

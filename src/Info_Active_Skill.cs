/*
 * Drives a Unity panel for one of four active skills. It fills in the icon, name with level,
 * effect description, fixed increase label and upgrade price, and it shows either an upgrade
 * button or a max button. Init_Data picks the skill by index and must run first, because the other
 * methods read the index, price and view mode it stores. LevelUp_Active_Skill spends Soulstone,
 * raises the level, redraws the text in the view mode last chosen through Change_View_Type and
 * saves the skill data. Check_LevelUp_Able greys out the upgrade button when the balance is too
 * low, and TextLengthToIcon slides the currency icon to fit the width of the price text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Info_Active_Skill : MonoBehaviour
{
    [Header("Field")]
    public GameObject Upgrade_Btn;
    public GameObject Max_Btn;
    public Image m_Skill_Icon;
    /// <summary>
    /// Indexed directly by the skill index passed to Init_Data, so it needs an entry for every
    /// index that is used.
    /// </summary>
    public Sprite[] m_Skill_Icon_sprite;
    public Text m_Name_Field, m_Info_Field, m_Increase_Field, m_Price_Field;
    public Image m_Price_Icon;
    /// <summary>
    /// Element 0 is shown when the upgrade is affordable and element 1 when it is not, so this
    /// array needs at least two entries.
    /// </summary>
    public Sprite[] Upgrade_Btn_Sprites;

    /// <summary>
    /// Selects the entry in both m_ActiveList and m_Dungeon_ActiveList. It is set only by
    /// Init_Data.
    /// </summary>
    private int m_Active_Index = 0;
    /// <summary>
    /// Cost of raising the skill from its current level. It is compared against the Soulstone
    /// balance before each level-up and in Check_LevelUp_Able.
    /// </summary>
    private double m_Active_Price = 0;
    /// <summary>
    /// 0 shows the normal description and 1 shows the dungeon description. LevelUp_Active_Skill
    /// reuses it so that a level-up keeps the view the player chose.
    /// </summary>
    private int viewType = 0;

    /// <summary>
    /// The index must be valid for both the sprite array and m_ActiveList. Indexes other than 0 to
    /// 3 leave the price at 0 and keep whatever increase and info text was shown before.
    /// </summary>
    public void Init_Data(int index)
    {
        m_Active_Index = index;
        m_Skill_Icon.sprite = m_Skill_Icon_sprite[index];

        // The info text written below comes from the normal list, so the mode is reset to match
        // it.
        viewType = 0;

        double price = 0;
        double value = 0;
        // Each case sets a fixed increase label, then computes the price and effect value from the
        // current level and formats skill_exp with the value as a percentage.
        switch(index)
        {
            case 0:
                m_Increase_Field.text = "+15%";
                price = Value.ValueCalculation.Calculation_Skill_Daeng_Active_Meteo_Price(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                value = Value.ValueCalculation.Calculation_Skill_Daeng_Active_Meteo(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                break;
            case 1:
                m_Increase_Field.text = "+50%";
                price = Value.ValueCalculation.Calculation_Skill_Beagle_Active_GoldBomb_Price(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                value = Value.ValueCalculation.Calculation_Skill_Beagle_Active_GoldBomb(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                break;
            case 2:
                m_Increase_Field.text = "+7%";
                price = Value.ValueCalculation.Calculation_Skill_French_Active_Threat_Price(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                value = Value.ValueCalculation.Calculation_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                break;
            case 3:
                m_Increase_Field.text = "+0.5%";
                price = Value.ValueCalculation.Calculation_Skill_Schnauzer_Active_Stun_Price(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                value = Value.ValueCalculation.Calculation_Skill_Schnauzer_Active_Stun(CharSkillDataJson.instance.m_ActiveList[index].skill_level);
                m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(2, value));
                break;
        }

        // Only exact equality counts as maxed. Any other level, including one above the maximum,
        // shows the upgrade button.
        if (CharSkillDataJson.instance.m_ActiveList[index].skill_level == CharSkillDataJson.instance.m_ActiveList[index].skill_max_level)
        {
            Max_Btn.SetActive(true);
            Upgrade_Btn.SetActive(false);
        }
        else
        {
            Max_Btn.SetActive(false);
            Upgrade_Btn.SetActive(true);
        }

        // A skill named "X" at level 3 shows as "X Lv 3".
        m_Name_Field.text = CharSkillDataJson.instance.m_ActiveList[index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[index].skill_level;

        // The price is rounded to whole units with F0 before ConvertValue formats it for display.
        // The unrounded value is kept for the balance comparisons.
        m_Price_Field.text = Value.ValueChange.ConvertValue(price.ToString("F0"));
        m_Active_Price = price;

        // Runs after the price text is set, because the icon position depends on that text's
        // length.
        TextLengthToIcon();
    }

    /// <summary>
    /// Does nothing when the balance is below m_Active_Price.
    /// </summary>
    public void LevelUp_Active_Skill()
    {
        double price = 0;

        if(UserDataScript.instance.Soulstone >= m_Active_Price)
        {
            UserDataScript.instance.Update_Min_Soulstone(m_Active_Price);

            // The level only increases while it is below skill_max_level.
            if(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_max_level > CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level)
            {
                CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level += 1;
            }

            // Init_Data is not called again, so this call redraws the name and description for the
            // new level in the current view mode.
            Change_View_Type(viewType);

            // The price is recomputed for the new level, so the stored price becomes the cost of
            // the next upgrade. An index outside 0 to 3 leaves it at 0.
            switch (m_Active_Index)
            {
                case 0:
                    price = Value.ValueCalculation.Calculation_Skill_Daeng_Active_Meteo_Price(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                    break;
                case 1:
                    price = Value.ValueCalculation.Calculation_Skill_Beagle_Active_GoldBomb_Price(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                    break;
                case 2:
                    price = Value.ValueCalculation.Calculation_Skill_French_Active_Threat_Price(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                    break;
                case 3:
                    price = Value.ValueCalculation.Calculation_Skill_Schnauzer_Active_Stun_Price(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                    break;
            }

            // The new level may have reached the maximum, which swaps the upgrade button for the
            // max button.
            if(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level == CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_max_level)
            {
                Max_Btn.SetActive(true);
                Upgrade_Btn.SetActive(false);
            }
            else
            {
                Max_Btn.SetActive(false);
                Upgrade_Btn.SetActive(true);
            }

            m_Price_Field.text = Value.ValueChange.ConvertValue(price.ToString("F0"));
            m_Active_Price = price;

            // Repositions the icon because the new price text may have a different length.
            TextLengthToIcon();

            // Runs after both the Soulstone deduction and the level change have been applied.
            UI_CharInfo.instance.Check_LevelUpAble();

            // Saving comes last, after all in-memory changes are made.
            CharSkillDataJson.instance.Json_Save_CharSkill();
        }
    }

    /// <summary>
    /// The type is stored even when it matches no case. With type 1, the name and description
    /// template come from m_Dungeon_ActiveList, but the level and the value's input still come from
    /// m_ActiveList. Any index or type without a case leaves the text unchanged.
    /// </summary>
    public void Change_View_Type(int type)
    {
        viewType = type;
        double value = 0;
        switch (m_Active_Index)
        {
            case 0:
                switch (type)
                {
                    case 0:
                        value = Value.ValueCalculation.Calculation_Skill_Daeng_Active_Meteo(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                    case 1:
                        // The dungeon calculation takes the same level as the normal one. Only the
                        // formula and the text source differ.
                        value = Value.ValueCalculation.Calculation_Dungeon_Skill_Daeng_Active_Meteo(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                }
                break;
            case 1:
                switch (type)
                {
                    case 0:
                        value = Value.ValueCalculation.Calculation_Skill_Beagle_Active_GoldBomb(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                    case 1:
                        value = Value.ValueCalculation.Calculation_Dungeon_Skill_Beagle_Active_Goldbomb(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                }
                break;
            case 2:
                switch (type)
                {
                    case 0:
                        value = Value.ValueCalculation.Calculation_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                    case 1:
                        value = Value.ValueCalculation.Calculation_Dungeon_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(1, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                }
                break;
            case 3:
                switch (type)
                {
                    case 0:
                        value = Value.ValueCalculation.Calculation_Skill_Schnauzer_Active_Stun(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        // The normal stun value passes 2 as the first argument of
                        // _Convert_Value_To_Percent, where the other normal skills pass 1.
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(2, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                    case 1:
                        value = Value.ValueCalculation.Calculation_Dungeon_Skill_Schnauzer_Active_Sturn(CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level);
                        // The dungeon stun value passes 4 as the first argument, unlike the other
                        // dungeon cases, which pass 1.
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_exp, Value.ValueCalculation._Convert_Value_To_Percent(4, value));
                        m_Name_Field.text = CharSkillDataJson.instance.m_Dungeon_ActiveList[m_Active_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_ActiveList[m_Active_Index].skill_level;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// If the price is 100 and the balance is 100, the button is enabled with sprite 0. If the
    /// balance is 99, the button component is disabled so clicks are ignored, and the image
    /// switches to sprite 1. The GameObject itself stays active.
    /// </summary>
    public void Check_LevelUp_Able()
    {
        if (m_Active_Price <= UserDataScript.instance.Soulstone)
        {
            Upgrade_Btn.GetComponent<Button>().enabled = true;
            Upgrade_Btn.GetComponent<Image>().sprite = Upgrade_Btn_Sprites[0];
        }
        else if (m_Active_Price > UserDataScript.instance.Soulstone)
        {
            Upgrade_Btn.GetComponent<Button>().enabled = false;
            Upgrade_Btn.GetComponent<Image>().sprite = Upgrade_Btn_Sprites[1];
        }
    }

    /// <summary>
    /// Text containing a decimal point uses lengths 4 to 6, mapping them to x = -40, -49 and -58, a
    /// step of 9 per character. Plain text uses lengths 1 to 3, mapping them to -30, -35 and -40, a
    /// step of 5. Any other length leaves the icon where it was. For example, "250" has no point
    /// and length 3, so it gives x = -40. The Vector2 becomes a Vector3 with z set to 0, so y and z
    /// are reset as well.
    /// </summary>
    public void TextLengthToIcon()
    {
        int length = m_Price_Field.text.Length;
        string text = m_Price_Field.text;

        if (text.Contains("."))
        {
            switch (length)
            {
                case 4:
                    m_Price_Icon.transform.localPosition = new Vector2(-40.0f, 0);
                    break;
                case 5:
                    m_Price_Icon.transform.localPosition = new Vector2(-49.0f, 0);
                    break;
                case 6:
                    m_Price_Icon.transform.localPosition = new Vector2(-58.0f, 0);
                    break;
            }
        }
        else
        {
            switch (length)
            {
                case 1:
                    m_Price_Icon.transform.localPosition = new Vector2(-30.0f, 0);
                    break;
                case 2:
                    m_Price_Icon.transform.localPosition = new Vector2(-35.0f, 0);
                    break;
                case 3:
                    m_Price_Icon.transform.localPosition = new Vector2(-40.0f, 0);
                    break;
            }
        }
    }

}

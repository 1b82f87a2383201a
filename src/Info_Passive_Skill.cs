/*
 * Shows one passive skill of one of four dogs in a UI panel, and raises that skill's stored level
 * by one when a given transcendence level meets the skill's requirement. Init_Data stores a dog
 * index and a skill index. It reads that skill's entry from the shared CharSkillDataJson.instance
 * lists and fills the icon, the name with its level, a description built from a ValueCalculation
 * result, and a next-level line. Passive_LevelUp_Check works on the two indices Init_Data stored,
 * so Init_Data has to run first. It may add one to the stored skill_level, then calls Init_Data
 * again to redraw the panel and finally calls the CharSkillDataJson save method. The level lives
 * in the shared lists, not in this component, so a change here is seen by any other code that
 * reads those lists.
 */
using UnityEngine;
using UnityEngine.UI;
using Value;

/// <summary>
/// The public Image, Sprite arrays and Text fields can be assigned in the Unity inspector. Both
/// methods write to them without any null check, so every one of them must be assigned before
/// Init_Data runs, or the first write to a missing one throws.
/// </summary>
public class Info_Passive_Skill : MonoBehaviour
{
    [Header("SkillSlot")]
    public Image m_Skill_Icon;
    /// <summary>
    /// Icons for dog index 0, indexed by passive skill index. Init_Data reads element
    /// m_Passive_Index, so this array needs an entry for every skill index it is called with; the
    /// switches handle indices 0 to 4, which means five entries.
    /// </summary>
    public Sprite[] m_01_Daeng_Skill_Icon_sprite;
    /// <summary>
    /// Icons for dog index 1, read with the same skill index as the dog 0 array.
    /// </summary>
    public Sprite[] m_02_Beagle_Skill_Icon_sprite;
    /// <summary>
    /// Icons for dog index 2, read with the same skill index as the dog 0 array.
    /// </summary>
    public Sprite[] m_03_French_Daeng_Skill_Icon_sprite;
    /// <summary>
    /// Icons for dog index 3, read with the same skill index as the dog 0 array.
    /// </summary>
    public Sprite[] m_04_Schnauzer_Daeng_Skill_Icon_sprite;

    [Space(10)]
    [Header("Field")]
    public Text m_Name_Field;
    /// <summary>
    /// Receives the skill's skill_exp text with the computed effect value placed in its {0} slot.
    /// Init_Data writes it, and Passive_LevelUp_Check also writes it when the requirement is met.
    /// </summary>
    public Text m_Info_Field;
    /// <summary>
    /// Shows either "Max Lv" or "Next Lv" with the value from the matching _Check method on the
    /// line below. Only Init_Data writes it, so after a level-up it changes only through the redraw
    /// call at the end of Passive_LevelUp_Check.
    /// </summary>
    public Text m_NextLv_Field;

    /// <summary>
    /// Selects which dog's data the panel uses: 0 for the Daeng list, 1 for Beagle, 2 for French
    /// and 3 for Schnauzer. It is kept between calls so that Passive_LevelUp_Check acts on the
    /// skill last shown. Like any int field, it is 0 until Init_Data sets it.
    /// </summary>
    private int m_Dog_Index;
    /// <summary>
    /// Index of the passive skill within the chosen dog's list and icon array; cases 0 to 4 are
    /// handled. Because it starts at 0, a Passive_LevelUp_Check made before any Init_Data call acts
    /// on dog 0, skill 0.
    /// </summary>
    private int m_Passive_Index;

    /// <summary>
    /// Fills the panel for one skill from its current stored level without changing any stored
    /// data. For a dog index outside 0 to 3 the outer switch matches nothing, so only the two index
    /// fields change and every label keeps its old content. For a skill index outside 0 to 4 the
    /// inner switch matches nothing, so the info text stays as it was and level stays 0. The icon,
    /// name and next-level lines still index the array and list with that skill index.
    /// </summary>
    public void Init_Data(int dog_Index, int skill_index)
    {
        // Both indices are stored before any lookup, so a later Passive_LevelUp_Check, and the
        // Init_Data call it makes at its end, use this same dog and skill.
        m_Dog_Index = dog_Index;
        m_Passive_Index = skill_index;

        // result holds the skill's effect value at its current level. level holds what the
        // matching _Check method returns for that level. That is the number shown after "Next Lv",
        // and the same number Passive_LevelUp_Check compares against transcendenceLevel. Both stay
        // 0 when no inner case matches.
        double result = 0;
        int level = 0;
        // Each case pairs one dog index with one list in CharSkillDataJson.instance, one icon
        // array and one family of ValueCalculation methods. The four cases run the same steps in
        // the same order: inner switch, icon, name, then next-level line.
        switch (m_Dog_Index)
        {
            case 0:
                // Each skill index calls its own pair of ValueCalculation methods, both given the
                // stored skill_level. The plain method gives the effect value and the _Check
                // method gives the requirement.
                switch (m_Passive_Index)
                {
                    case 0:
                        // Reads skill_level as it is now. Init_Data never changes it, so calling
                        // Init_Data twice in a row produces the same text.
                        result = ValueCalculation.Calculation_Skill_Daeng_Passive_01_TripleKick(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        // skill_exp is used as a composite format string, and the
                        // percent-converted value fills {0}. Only one argument is passed, so a
                        // description that refers to {1} or higher makes string.Format throw a
                        // FormatException. A description with no placeholder is shown as it is.
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        // Worked case: with skill_level 3 and a _Check result of 7, level becomes
                        // 7. The next-level field then reads "Next Lv" with "7" on the line below,
                        // unless 3 is also this skill's skill_max_level.
                        level = ValueCalculation.Calculation_Skill_Daeng_Passive_01_TripleKick_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                        break;
                    case 1:
                        result = ValueCalculation.Calculation_Skill_Daeng_Passive_02_Scratch(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Daeng_Passive_02_Scratch_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                        break;
                    case 2:
                        result = ValueCalculation.Calculation_Skill_Daeng_Passive_03_Healthful(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Daeng_Passive_03_Healthful_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                        break;
                    case 3:
                        result = ValueCalculation.Calculation_Skill_Daeng_Passive_04_LockOn(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Daeng_Passive_04_LockOn_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                        break;
                    case 4:
                        result = ValueCalculation.Calculation_Skill_Daeng_Passive_05_Reflection(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        // Skill index 4 is the only case for each dog that passes
                        // SkillStats.CritDmg to _Convert_Value_To_Percent. Indices 0 to 3 pass
                        // SkillStats.CritChance, and Passive_LevelUp_Check uses the same split.
                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, result));
                        level = ValueCalculation.Calculation_Skill_Daeng_Passive_05_Reflection_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                        break;
                }

                // Icon, name and next-level text are set after the inner switch, so they are
                // written even when the skill index matched no inner case.
                m_Skill_Icon.sprite = m_01_Daeng_Skill_Icon_sprite[m_Passive_Index];

                // Joins the name and the stored level with " Lv ". For example, a skill named X at
                // level 3 shows "X Lv 3". Because it reads the list directly, it always shows the
                // level as it is now.
                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level;

                // "Max Lv" appears only when the stored level equals skill_max_level exactly. Any
                // other stored level shows the requirement that _Check gave for it.
                if (CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level == CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_max_level)
                {
                    m_NextLv_Field.text = "Max Lv";
                }
                else
                {
                    // level is an int, so ToString("F0") prints it with no decimal places; 12
                    // becomes "12". The "\n" puts the number on its own line under "Next Lv".
                    m_NextLv_Field.text = "Next Lv\n" + level.ToString("F0");
                }
                // Nothing in Init_Data saves, so the panel only reads the shared data; persisting
                // changes is left to Passive_LevelUp_Check.
                break;

            // Dog index 1 runs the dog 0 steps with the Beagle list, the second icon array and the
            // Beagle ValueCalculation methods.
            case 1:
                switch (m_Passive_Index)
                {
                    case 0:
                        result = ValueCalculation.Calculation_Skill_Beagle_Passive_01_TimeCheat(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Beagle_Passive_01_TimeCheat_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                        break;
                    case 1:
                        result = ValueCalculation.Calculation_Skill_Beagle_Passive_02_GoldHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Beagle_Passive_02_GoldHunter_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                        break;
                    case 2:
                        result = ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                        break;
                    case 3:
                        result = ValueCalculation.Calculation_Skill_Beagle_Passive_04_Strength(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Beagle_Passive_04_Strength_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                        break;
                    case 4:
                        result = ValueCalculation.Calculation_Skill_Beagle_Passive_05_ThiefMind(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, result));
                        level = ValueCalculation.Calculation_Skill_Beagle_Passive_05_ThiefMind_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                        break;
                }

                m_Skill_Icon.sprite = m_02_Beagle_Skill_Icon_sprite[m_Passive_Index];

                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level;

                if (CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level == CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_max_level)
                {
                    m_NextLv_Field.text = "Max Lv";
                }
                else
                {
                    m_NextLv_Field.text = "Next Lv\n" + level.ToString("F0");
                }
                break;

            // Dog index 2 runs the same steps with the French list, the third icon array and the
            // French ValueCalculation methods.
            case 2:
                switch (m_Passive_Index)
                {
                    case 0:
                        result = ValueCalculation.Calculation_Skill_French_Passive_01_Strength(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_French_Passive_01_Strength_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                        break;
                    case 1:
                        result = ValueCalculation.Calculation_Skill_French_Passive_02_Healthful(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_French_Passive_02_Healthful_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                        break;
                    case 2:
                        result = ValueCalculation.Calculation_Skill_French_Passive_03_Scratch(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_French_Passive_03_Scratch_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                        break;
                    case 3:
                        result = ValueCalculation.Calculation_Skill_French_Passive_04_HighSpeed(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_French_Passive_04_HighSpeed_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                        break;
                    case 4:
                        result = ValueCalculation.Calculation_Skill_French_Passive_05_Shadower(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, result));
                        level = ValueCalculation.Calculation_Skill_French_Passive_05_Shadower_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                        break;
                }

                m_Skill_Icon.sprite = m_03_French_Daeng_Skill_Icon_sprite[m_Passive_Index];

                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level;

                if (CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level == CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_max_level)
                {
                    m_NextLv_Field.text = "Max Lv";
                }
                else
                {
                    m_NextLv_Field.text = "Next Lv\n" + level.ToString("F0");
                }
                break;

            // Dog index 3 runs the same steps with the Schnauzer list, the fourth icon array and
            // the Schnauzer ValueCalculation methods.
            case 3:
                switch (m_Passive_Index)
                {
                    case 0:
                        result = ValueCalculation.Calculation_Skill_Schnauzer_Passive_01_GoldHunter(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Schnauzer_Passive_01_GoldHunter_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        break;
                    case 1:
                        result = ValueCalculation.Calculation_Skill_Schnauzer_Passive_02_Funishment(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Schnauzer_Passive_02_Funishment_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        break;
                    case 2:
                        result = ValueCalculation.Calculation_Skill_Schnauzer_Passive_03_PotionUp(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Schnauzer_Passive_03_PotionUp_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        break;
                    case 3:
                        result = ValueCalculation.Calculation_Skill_Schnauzer_Passive_04_LockOn(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, result));
                        level = ValueCalculation.Calculation_Skill_Schnauzer_Passive_04_LockOn_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        break;
                    case 4:
                        result = ValueCalculation.Calculation_Skill_Schnauzer_Passive_05_HealBread(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);

                        m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, result));
                        level = ValueCalculation.Calculation_Skill_Schnauzer_Passive_05_HealBread_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        break;
                }

                m_Skill_Icon.sprite = m_04_Schnauzer_Daeng_Skill_Icon_sprite[m_Passive_Index];

                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level;

                // As in the other dog cases, the max check reads skill_level and skill_max_level
                // from the list entry, not from the local level value.
                if (CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level == CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_max_level)
                {
                    m_NextLv_Field.text = "Max Lv";
                }
                else
                {
                    m_NextLv_Field.text = "Next Lv\n" + level.ToString("F0");
                }
                break;
        }
    }

    /// <summary>
    /// transcendenceLevel is compared against the skill's requirement. The method raises the stored
    /// skill level by at most one per call, updates the panel text and then saves. It works on the
    /// dog and skill last given to Init_Data.
    /// </summary>
    public void Passive_LevelUp_Check(int transcendenceLevel)
    {
        // requiredLevel comes from the _Check method called on the level before any increment, so
        // it is the requirement for rising from the current level. The Init_Data call at the end
        // then shows the requirement for the new level in the next-level field.
        int requiredLevel = 0;
        // t_value is the effect value recomputed after a possible increment. It only feeds the
        // info text, which the final Init_Data call writes again from the same stored level.
        double t_value = 0;

        // Uses the same dog-to-list mapping as Init_Data. A dog index outside 0 to 3 reaches
        // default, so no level changes, but the redraw and the save after the switch still run.
        switch (m_Dog_Index)
        {
            // In every inner case the if only asks whether transcendenceLevel reaches
            // requiredLevel. The parameter is read and never changed, and nothing here consumes
            // it.
            case 0:
                switch (m_Passive_Index)
                {
                    case 0:
                        // Worked case: skill_level 3, skill_max_level 5, and this call returns 7.
                        // With transcendenceLevel 7 the level becomes 4; with 6 it stays 3. At
                        // level 5, even a passing transcendenceLevel leaves it at 5.
                        requiredLevel = ValueCalculation.Calculation_Skill_Daeng_Passive_01_TripleKick_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        // Reaching the required level exactly is enough. If transcendenceLevel is
                        // below it, nothing in the stored data changes, but the name is still
                        // rewritten and the data still saved.
                        if (transcendenceLevel >= requiredLevel)
                        {
                            // The max-level guard is separate from the requirement test. A skill
                            // already at skill_max_level stays there, while its info text is still
                            // recomputed and the save still runs.
                            if (CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_max_level)
                            {
                                // Writes straight into the list entry held by
                                // CharSkillDataJson.instance. The new level is in memory at once,
                                // and the save call at the end of this method persists it.
                                CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level += 1;
                            }

                            // Called after the increment, so the info text reflects the new level
                            // rather than the one the requirement was checked against.
                            t_value = ValueCalculation.Calculation_Skill_Daeng_Passive_01_TripleKick(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 1:
                        requiredLevel = ValueCalculation.Calculation_Skill_Daeng_Passive_02_Scratch_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Daeng_Passive_02_Scratch(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 2:
                        requiredLevel = ValueCalculation.Calculation_Skill_Daeng_Passive_03_Healthful_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Daeng_Passive_03_Healthful(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 3:
                        requiredLevel = ValueCalculation.Calculation_Skill_Daeng_Passive_04_LockOn_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Daeng_Passive_04_LockOn(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 4:
                        requiredLevel = ValueCalculation.Calculation_Skill_Daeng_Passive_05_Reflection_Check(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Daeng_Passive_05_Reflection(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level);
                            // The fifth skill again formats with SkillStats.CritDmg, so this text
                            // matches what Init_Data later writes for the same level.
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, t_value));
                        }
                        break;
                }

                // Runs whether or not the level rose, and also when the skill index matched no
                // inner case. The Init_Data call below writes this same name text again from the
                // same stored level.
                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_Daeng_List[m_Passive_Index].skill_level;
                break;
            // Dog index 1 runs the dog 0 steps with the Beagle list and the Beagle methods; only
            // the data source differs.
            case 1:
                switch (m_Passive_Index)
                {
                    case 0:
                        requiredLevel = ValueCalculation.Calculation_Skill_Beagle_Passive_01_TimeCheat_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Beagle_Passive_01_TimeCheat(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 1:
                        requiredLevel = ValueCalculation.Calculation_Skill_Beagle_Passive_02_GoldHunter_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Beagle_Passive_02_GoldHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 2:
                        requiredLevel = ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 3:
                        requiredLevel = ValueCalculation.Calculation_Skill_Beagle_Passive_04_Strength_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Beagle_Passive_04_Strength(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 4:
                        requiredLevel = ValueCalculation.Calculation_Skill_Beagle_Passive_05_ThiefMind_Check(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Beagle_Passive_05_ThiefMind(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, t_value));
                        }
                        break;
                }

                // As for dog 0, the name line is rewritten from the list entry after the inner
                // switch, whatever the requirement test decided.
                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_Beagle_List[m_Passive_Index].skill_level;

                break;
            // Dog index 2 runs the same steps with the French list and the French methods.
            case 2:
                switch (m_Passive_Index)
                {
                    case 0:
                        requiredLevel = ValueCalculation.Calculation_Skill_French_Passive_01_Strength_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_French_Passive_01_Strength(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 1:
                        requiredLevel = ValueCalculation.Calculation_Skill_French_Passive_02_Healthful_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_French_Passive_02_Healthful(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 2:
                        requiredLevel = ValueCalculation.Calculation_Skill_French_Passive_03_Scratch_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_French_Passive_03_Scratch(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 3:
                        requiredLevel = ValueCalculation.Calculation_Skill_French_Passive_04_HighSpeed_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_French_Passive_04_HighSpeed(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }
                        break;
                    case 4:
                        requiredLevel = ValueCalculation.Calculation_Skill_French_Passive_05_Shadower_Check(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_French_Passive_05_Shadower(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, t_value));
                        }
                        break;
                }

                // Written from the French entry after any increment; the final Init_Data call
                // repeats it.
                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_French_List[m_Passive_Index].skill_level;

                break;
            // Dog index 3 runs the same steps with the Schnauzer list and the Schnauzer methods.
            case 3:
                switch (m_Passive_Index)
                {
                    case 0:
                        requiredLevel = ValueCalculation.Calculation_Skill_Schnauzer_Passive_01_GoldHunter_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Schnauzer_Passive_01_GoldHunter(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 1:
                        requiredLevel = ValueCalculation.Calculation_Skill_Schnauzer_Passive_02_Funishment_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Schnauzer_Passive_02_Funishment(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 2:
                        requiredLevel = ValueCalculation.Calculation_Skill_Schnauzer_Passive_03_PotionUp_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Schnauzer_Passive_03_PotionUp(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 3:
                        requiredLevel = ValueCalculation.Calculation_Skill_Schnauzer_Passive_04_LockOn_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Schnauzer_Passive_04_LockOn(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritChance, t_value));
                        }

                        break;
                    case 4:
                        requiredLevel = ValueCalculation.Calculation_Skill_Schnauzer_Passive_05_HealBread_Check(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);

                        if (transcendenceLevel >= requiredLevel)
                        {
                            if (CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level < CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_max_level)
                            {
                                CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level += 1;
                            }

                            t_value = ValueCalculation.Calculation_Skill_Schnauzer_Passive_05_HealBread(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level);
                            m_Info_Field.text = string.Format(CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_exp, ValueCalculation._Convert_Value_To_Percent((int)SkillStats.CritDmg, t_value));
                        }
                        break;
                }

                // Written from the Schnauzer entry after any increment; the final Init_Data call
                // repeats it.
                m_Name_Field.text = CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_name + " Lv " + CharSkillDataJson.instance.m_Passive_Schnauzer_List[m_Passive_Index].skill_level;

                break;
            // For an unknown dog index no stored level or label is touched inside the switch. The
            // two calls after the switch still run with the same indices.
            default: break;
        }

        // The labels are redrawn from the level after any increment, as on opening.
        Init_Data(m_Dog_Index, m_Passive_Index);
        // The save runs on every call, including calls where the requirement failed, the skill was
        // already at its max, or an index matched no case. Persisting therefore does not depend on
        // whether anything changed.
        CharSkillDataJson.instance.Json_Save_CharSkill();
    }
}

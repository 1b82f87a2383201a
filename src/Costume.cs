/*
 * Holds one costume record as public fields, filled field by field through the full constructor or
 * set to defaults by the parameterless one; no logic or validation runs on the values.
 */
using UnityEngine;

public class Costume
{
    public int index;
    public string costume_name;
    public string costume_info;
    public int costume_grade;
    public int costume_level;
    public int costume_max_level;
    public string costume_stat;
    public double costume_stat_value;
    public double costume_price_01;
    public double costume_price_02;
    public int costume_get;
    public int costume_equip;

    /// <summary>
    /// Defaults leave all three strings null and every number zero except costume_max_level, which
    /// starts at 1 while costume_level starts at 0.
    /// </summary>
    public Costume()
    {
        index = 0;
        costume_name = null;
        costume_info = null;
        costume_grade = 0;
        costume_level = 0;
        costume_max_level = 1;
        costume_stat = null;
        costume_stat_value = 0.0;
        costume_price_01 = 0.0f;
        costume_price_02 = 0.0f;
        costume_get = 0;
        costume_equip = 0;
    }

    /// <summary>
    /// Copies each argument into its field unchanged, with no range checks, so lv is not held at or
    /// below m_lv.
    /// </summary>
    public Costume(int costume_index, string name, string info, int grade, int lv, int m_lv, string stat, double stat_value, double price_01, double price_02, int get, int equip)
    {
        index = costume_index;
        costume_name = name;
        costume_info = info;
        costume_grade = grade;
        costume_level = lv;
        costume_max_level = m_lv;
        costume_stat = stat;
        costume_stat_value = stat_value;
        costume_price_01 = price_01;
        costume_price_02 = price_02;
        costume_get = get;
        costume_equip = equip;
    }
}

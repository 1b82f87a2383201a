/*
 * Holds one character's name, info and combat numbers as public fields, either set to fixed
 * defaults or copied straight from the ten-argument constructor.
 */
using UnityEngine;

public class DogData
{
    public string ch_name;
    public string ch_info;
    public int ch_level;
    public int ch_transcendence_level;
    public double ch_atk;
    public double ch_maxhp;
    public double ch_cri_chance;
    public double ch_cri_dmg;
    public double ch_atk_speed;
    public int ch_get;



    /// <summary>
    /// Defaults give a usable base: level 1, attack 10, max HP 100, crit chance 5 and attack speed
    /// 1, with crit damage, transcendence level and ch_get at 0.
    /// </summary>
    public DogData()
    {
        ch_name = null;
        ch_info = null;
        ch_level = 1;
        ch_transcendence_level = 0;
        ch_atk = 10.0f;
        ch_maxhp = 100.0f;
        ch_cri_chance = 5.0f;
        ch_cri_dmg = 0.0f;
        ch_atk_speed = 1.0f;
        ch_get = 0;
    }

    public DogData(string name, string info, int lv, int t_lv, double atk, double maxhp, double c_rate, double c_dmg, double atkspeed, int get)
    {
        ch_name = name;
        ch_info = info;
        ch_level = lv;
        ch_transcendence_level = t_lv;
        ch_atk = atk;
        ch_maxhp = maxhp;
        ch_cri_chance = c_rate;
        ch_cri_dmg = c_dmg;
        ch_atk_speed = atkspeed;
        ch_get = get;

    }
}

using UnityEngine;

/// <summary>
/// One skill of a dog: an active skill, its dungeon version, or a passive. skill_exp is a
/// composite format string whose {0} receives the effect value; skill_level is raised by the
/// callers and kept at or below skill_max_level. skill_cooltime (seconds) is read only for the
/// dungeon skills.
/// </summary>
public class CharSkillData
{
    public int index;               //스킬 번호
    public string skill_name;       //스킬 이름
    public string skill_exp;        //스킬 설명 ({0} 자리에 효과 수치)
    public int skill_level;         //현재 레벨
    public int skill_max_level;     //최대 레벨
    public double skill_cooltime;   //재사용 대기 시간 (던전 스킬)

    public CharSkillData()
    {
        index = 0;
        skill_name = null;
        skill_exp = "{0}";
        skill_level = 0;
        skill_max_level = 1;
        skill_cooltime = 0;
    }

    public CharSkillData(int id, string name, string exp, int lv, int max_lv, double cooltime)
    {
        index = id;
        skill_name = name;
        skill_exp = exp;
        skill_level = lv;
        skill_max_level = max_lv;
        skill_cooltime = cooltime;
    }
}

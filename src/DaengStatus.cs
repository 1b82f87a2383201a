/*
 * Computes one character's total combat stats from its level data, treasure levels, passive skill
 * levels and costume levels, then hands them to the battle component that matches m_index.
 * Initialize_Status fills the base and total fields and ends by calling UpdateToStatus on that
 * component. Start_Battle and End_Battle enable or disable the same component, and End_Battle
 * first points its target at m_Sandback. m_index picks both the DogDataJson row and the component:
 * 0 Daeng_Battle, 1 Beagle_Battle, 2 French_Battle, 3 Schnauzer_Battle.
 */
using UnityEngine;

public class DaengStatus : MonoBehaviour
{
    public int m_index;
    [Header("Status")]
    public double atk;
    /// <summary>
    /// Sum of every attack bonus, without the base atk.
    /// </summary>
    public double add_atk;

    public double maxHp;
    public double add_maxHP;
    /// <summary>
    /// Total hp after bonuses; maxHp keeps only the level and transcendence base.
    /// </summary>
    public double m_maxHP;
    /// <summary>
    /// Held in percent; see the ×100 scaling in Initialize_Status.
    /// </summary>
    public double m_cri_rate;
    public double m_cri_dmg;
    public int m_Costume_Index;

    [Header("Total Status")]
    public double m_atk = 10;
    /// <summary>
    /// Initialize_Status replaces this with the base speed minus treasure and costume reductions.
    /// </summary>
    public double m_atkSpeed = 1.5f;
    
    /// <summary>
    /// Reads this character's row from DogDataJson by m_index and fixed slots from the treasure,
    /// skill and costume lists, so those singletons must be loaded and each list long enough for
    /// the indexes used (up to 11 in Costume_04_Schnauzer_List).
    /// </summary>
    public void Initialize_Status()
    {
        // --> 창고에 있는 Daeng들의 status 가져옴 (레벨에 따른)
        this.atk = Value.ValueCalculation.CalculationStat_Atk(DogDataJson.instance.dogDataList[m_index].ch_level, m_index) + Value.ValueCalculation.CalculationStat_Transcendence_Atk(DogDataJson.instance.dogDataList[m_index].ch_transcendence_level, m_index);


        // Each bonus multiplies the base atk, not a running total, so they add rather than
        // compound: atk 100 with rates 0.1 and 0.05 gives a bonus of 15, not 15.5.
        double add_atk_treasure = atk * Value.ValueCalculation.Calculation_Treasure_Material_01_Increase_Atk(TreasureDataJson.instance.treasureList[0].treasure_lv);
        double add_atk_skill = 0;
        // TripleKick applies only to m_index 0; the Beagle and French passives below apply to
        // every index.
        if(m_index==0)
        {
            add_atk_skill = atk * Value.ValueCalculation.Calculation_Skill_Daeng_Passive_01_TripleKick(CharSkillDataJson.instance.m_Passive_Daeng_List[0].skill_level);
        }
        double add_atk_remix_skill = 0;
        add_atk_remix_skill = atk * Value.ValueCalculation.Calculation_Skill_Beagle_Passive_04_Strength(CharSkillDataJson.instance.m_Passive_Beagle_List[3].skill_level) + atk * Value.ValueCalculation.Calculation_Skill_French_Passive_01_Strength(CharSkillDataJson.instance.m_Passive_French_List[0].skill_level);


        double add_atk_costume = 0;
        // The same collection multiplier also scales hp below.
        add_atk_costume = atk * Value.ValueCalculation.Calculation_Costume_Collection_Status();
       
        double add_atk_costume_box = 0;
        add_atk_costume_box = atk * Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(CostumeDataJson.instance.Costume_01_Daeng_List[9].costume_level);

        // 스탯 및 보너스
        this.add_atk = add_atk_treasure + add_atk_skill + add_atk_remix_skill + add_atk_costume + add_atk_costume_box;

        // Status - 보너스(유물, 스킬, 코스튬, 칭호, ...)
        this.m_atk = atk + add_atk_treasure + add_atk_skill + add_atk_remix_skill + add_atk_costume + add_atk_costume_box;

        // --> 창고에 있는 Daeng들의 Status 가져옴 ( 레벨에 따른 )
        this.maxHp = Value.ValueCalculation.CalculationStat_Hp(DogDataJson.instance.dogDataList[m_index].ch_level, m_index) + Value.ValueCalculation.CalculationStat_Transcendence_Atk(DogDataJson.instance.dogDataList[m_index].ch_transcendence_level, m_index);
        // Hp bonuses follow the attack pattern, each scaled from the base maxHp.
        double add_Hp_treasure = maxHp * Value.ValueCalculation.Calculation_Treasure_Material_02_Increase_Hp(TreasureDataJson.instance.treasureList[1].treasure_lv);
        double add_Hp_skill = maxHp * Value.ValueCalculation.Calculation_Skill_Daeng_Passive_03_Healthful(CharSkillDataJson.instance.m_Passive_Daeng_List[2].skill_level) + maxHp * Value.ValueCalculation.Calculation_Skill_French_Passive_02_Healthful(CharSkillDataJson.instance.m_Passive_French_List[1].skill_level);
        double add_Hp_costume = 0;
        add_Hp_costume = maxHp * Value.ValueCalculation.Calculation_Costume_Collection_Status();
        double add_Hp_costume_box = 0;
        add_Hp_costume_box = maxHp * Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP(CostumeDataJson.instance.Costume_04_Schnauzer_List[9].costume_level);


        this.add_maxHP = add_Hp_treasure + add_Hp_skill + add_Hp_costume + add_Hp_costume_box;
        this.m_maxHP = maxHp + add_Hp_treasure + add_Hp_skill + add_Hp_costume + add_Hp_costume_box;


        // --> 창고에 있는 Daeng들의 Status 가져옴 
        double cri_rate_dog = DogDataJson.instance.dogDataList[m_index].ch_cri_chance * 100;
        // Rates are multiplied by 100 so m_cri_rate is in percent: a dog chance of 0.05 and a
        // treasure rate of 0.02 sum to 7.
        double cri_rate_treasure = Value.ValueCalculation.Calculation_Treasure_Material_06_Increase_Critical_Rate(TreasureDataJson.instance.treasureList[5].treasure_lv) * 100;
        double cri_rate_skill = Value.ValueCalculation.Calculation_Skill_Daeng_Passive_04_LockOn(CharSkillDataJson.instance.m_Passive_Daeng_List[3].skill_level) * 100 + Value.ValueCalculation.Calculation_Skill_Schnauzer_Passive_04_LockOn(CharSkillDataJson.instance.m_Passive_Schnauzer_List[3].skill_level) * 100;

        this.m_cri_rate = cri_rate_dog + cri_rate_treasure + cri_rate_skill;
        // Critical damage parts are added as they come, without scaling by 100.
        double cri_dmg_dog = DogDataJson.instance.dogDataList[m_index].ch_cri_dmg;
        double cri_dmg_treasure = Value.ValueCalculation.Calculation_Treasure_Material_03_Increase_CriDmg(TreasureDataJson.instance.treasureList[2].treasure_lv);
        double cri_dmg_skill = 0;
        // Scratch applies only to m_index 0, while the French Scratch passive applies to every
        // index.
        if (m_index == 0)
        {
            cri_dmg_skill = Value.ValueCalculation.Calculation_Skill_Daeng_Passive_02_Scratch(CharSkillDataJson.instance.m_Passive_Daeng_List[1].skill_level);
        }
        double cri_dmg_skill_remix = Value.ValueCalculation.Calculation_Skill_French_Passive_03_Scratch(CharSkillDataJson.instance.m_Passive_French_List[2].skill_level);

        double add_cri_dmg_costume_box = 0;
        add_cri_dmg_costume_box = Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(CostumeDataJson.instance.Costume_03_French_List[9].costume_level);

        this.m_cri_dmg = cri_dmg_dog + cri_dmg_treasure + cri_dmg_skill + cri_dmg_skill_remix + add_cri_dmg_costume_box;


        double atkSpeed_dog = DogDataJson.instance.dogDataList[m_index].ch_atk_speed;
        double atkSpeed_treasure = atkSpeed_dog * Value.ValueCalculation.Calculation_Treasure_Material_05_Increase_Atk_Speed(TreasureDataJson.instance.treasureList[4].treasure_lv);
        double add_Speed_costume_reaper = 0;
        add_Speed_costume_reaper = atkSpeed_dog * Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(CostumeDataJson.instance.Costume_04_Schnauzer_List[11].costume_level);
        // Bonuses are subtracted from the base: 1.5 with treasure rate 0.1 and costume rate 0.05
        // gives 1.5 − 0.15 − 0.075 = 1.275.
        this.m_atkSpeed = atkSpeed_dog - atkSpeed_treasure - add_Speed_costume_reaper;

       // Hands the new totals to the battle script matching m_index; an index outside 0..3 updates
       // none, and if the component is missing GetComponent returns null so the call throws.
       switch(m_index)
        {
            case 0:
                this.GetComponent<Daeng_Battle>().UpdateToStatus();
                break;
            case 1:
                this.GetComponent<Beagle_Battle>().UpdateToStatus();
                break;
            case 2:
                this.GetComponent<French_Battle>().UpdateToStatus();
                break;
            case 3:
                this.GetComponent<Schnauzer_Battle>().UpdateToStatus();
                break;

        }
    }

    /// <summary>
    /// Enables the matching battle component before starting it; index 2 also fires its active
    /// skill right away.
    /// </summary>
    public void Start_Battle()
    {
        switch (m_index)
        {
            case 0:
                this.GetComponent<Daeng_Battle>().enabled = true;
                this.GetComponent<Daeng_Battle>().Main_Battle_Start();
                break;
            case 1:
                this.GetComponent<Beagle_Battle>().enabled = true;
                this.GetComponent<Beagle_Battle>().Main_Battle_Start();
                break;
            case 2:
                this.GetComponent<French_Battle>().enabled = true;
                this.GetComponent<French_Battle>().Main_Battle_Start();
                this.GetComponent<French_Battle>().Active_Skill();
                break;
            case 3:
                this.GetComponent<Schnauzer_Battle>().enabled = true;
                this.GetComponent<Schnauzer_Battle>().Main_Battle_Start();
                break;


        }
    }

    /// <summary>
    /// Points the battle script at m_Sandback before ending the battle, then disables the component
    /// so its Update stops running.
    /// </summary>
    public void End_Battle()
    {
        switch (m_index)
        {
            case 0:
                this.GetComponent<Daeng_Battle>().curMonster = DaengDaengScript.instance.m_Sandback;
                this.GetComponent<Daeng_Battle>().Main_Battle_End();
                this.GetComponent<Daeng_Battle>().enabled = false;
                break;
            case 1:
                this.GetComponent<Beagle_Battle>().curMonster = DaengDaengScript.instance.m_Sandback;
                this.GetComponent<Beagle_Battle>().Main_Battle_End();
                this.GetComponent<Beagle_Battle>().enabled = false;
                break;
            case 2:
                this.GetComponent<French_Battle>().curMonster = DaengDaengScript.instance.m_Sandback;
                this.GetComponent<French_Battle>().Main_Battle_End();
                this.GetComponent<French_Battle>().enabled = false;
                break;
            case 3:
                this.GetComponent<Schnauzer_Battle>().curMonster = DaengDaengScript.instance.m_Sandback;
                this.GetComponent<Schnauzer_Battle>().Main_Battle_End();
                this.GetComponent<Schnauzer_Battle>().enabled = false;
                break;

        }
    }
}

/*
 * Holds one dungeon dog's combat stats and drives its time on the field. Initialize_Status builds
 * attack, max hp, critical damage and attack speed from the dog's base data plus treasure, passive
 * skill and costume bonuses. It then sets current hp by dungeon type and wave, notifies
 * Dungeon_Dogs_Battle, adds max hp to the shared Dungeon_Dogs total, and jumps the dog to its slot
 * before revealing its hp bar. WaveClear hides the bar and jumps survivors off to the right.
 * Dead_Dogs marks the dog dead, removes it from the living list, retargets monsters aimed at it
 * and can end the dungeon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Dungeon_Dogs_Status : MonoBehaviour
{


    /// <summary>
    /// Selects this dog's entry in DogDataJson and its slot; indices 0 to 3 have jump targets, and
    /// only index 0 gets the Daeng passive bonuses.
    /// </summary>
    public int m_index;
    /// <summary>
    /// Copied from the dog data at the end of Initialize_Status and raised to 1 when it is 0.
    /// </summary>
    public int m_t_lv;
    /// <summary>
    /// The default of 10 holds only until Initialize_Status overwrites it.
    /// </summary>
    public double m_atk = 10;
    public double m_maxHP;
    /// <summary>
    /// Read every frame by the individual and party hp bars; Initialize_Status refills it only in
    /// the cases chosen by its dungeon type switch.
    /// </summary>
    public double curHp;
    /// <summary>
    /// Initialize_Status lowers this from the base by each attack speed bonus rather than raising
    /// it.
    /// </summary>
    public double m_atkSpeed = 1.5;
    public double m_cri_rate;
    public double m_cri_dmg;
    public int m_Costume_Index;
    public GameObject m_Hpbar;

    [Header("Dead")]
    public bool isDead = false;
    public GameObject m_Rip;
    public GameObject m_Rip_Smog;

    public void Initialize_Status()
    {
        #region Atk

        // Base attack at level 1 plus the transcendence bonus; each attack bonus below is a
        // fraction of this base, so bonuses add rather than compound: base 100 with a treasure
        // fraction of 0.2 and a collection fraction of 0.1 gives 100 + 20 + 10 = 130.
        double atk = Value.ValueCalculation.CalculationStat_Atk(1, m_index) + 
            Value.ValueCalculation.CalculationStat_Transcendence_Atk(DogDataJson.instance.dogDataList[m_index].ch_transcendence_level, m_index);

        double dungeon_Treasure_Material_01 = atk * Value.ValueCalculation.Calculation_Treasure_Material_01_Increase_Atk(TreasureDataJson.instance.treasureList[0].treasure_lv);
        double dungeon_skill_DaengPassive = 0;
        if (m_index == 0)
        {
            dungeon_skill_DaengPassive = atk *Value.ValueCalculation.Calculation_Skill_Daeng_Passive_01_TripleKick(CharSkillDataJson.instance.m_Passive_Daeng_List[0].skill_level);
        }

        double dungeon_skill_FrenchPassive = 0;
        double dungeon_skill_BeaglePassive = 0;
        // The Beagle and French strength passives are summed into this one term, which applies to
        // every dog regardless of index.
        dungeon_skill_BeaglePassive = atk * Value.ValueCalculation.Calculation_Skill_Beagle_Passive_04_Strength(CharSkillDataJson.instance.m_Passive_Beagle_List[3].skill_level) +
             atk * Value.ValueCalculation.Calculation_Skill_French_Passive_01_Strength(CharSkillDataJson.instance.m_Passive_French_List[0].skill_level);

        double dungeon_Costume_Collection = 0;
        dungeon_Costume_Collection = atk * Value.ValueCalculation.Calculation_Costume_Collection_Status();


        double dungeon_Costume_Daeng = 0;
        // Costume bonuses read fixed list positions 9, 10 and 11, so each costume list must hold
        // at least that many entries.
        dungeon_Costume_Daeng = atk * Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(CostumeDataJson.instance.Costume_01_Daeng_List[9].costume_level);
        double dungeon_Costume_Daeng_Ranger = 0;
        dungeon_Costume_Daeng_Ranger = atk * Value.ValueCalculation.Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk(CostumeDataJson.instance.Costume_01_Daeng_List[10].costume_level);

        m_atk = atk + dungeon_Treasure_Material_01 + 
            dungeon_skill_DaengPassive + dungeon_skill_FrenchPassive + dungeon_skill_BeaglePassive
            + dungeon_Costume_Collection + dungeon_Costume_Daeng + dungeon_Costume_Daeng_Ranger;

        #endregion

        #region MaxHp

        // The hp bonuses below are fractions of this base and add to it, just as the attack
        // bonuses do.
        double hp = Value.ValueCalculation.CalculationStat_Hp(1, m_index) + 
            Value.ValueCalculation.CalculationStat_Transcendence_Atk(DogDataJson.instance.dogDataList[m_index].ch_transcendence_level, m_index);

        double dungeon_Treasure_Material_02 = hp * Value.ValueCalculation.Calculation_Treasure_Material_02_Increase_Hp(TreasureDataJson.instance.treasureList[1].treasure_lv);

        double dungeon_skill_FrenchPassive2 = 0;
        double dungeon_skill_DaengPassive2 = 0;
        dungeon_skill_DaengPassive2 = hp * Value.ValueCalculation.Calculation_Skill_Daeng_Passive_03_Healthful(CharSkillDataJson.instance.m_Passive_Daeng_List[2].skill_level);
        dungeon_skill_FrenchPassive2 = hp * Value.ValueCalculation.Calculation_Skill_French_Passive_02_Healthful(CharSkillDataJson.instance.m_Passive_French_List[1].skill_level);

        double dungeon_Costume_Collection2 = 0;
        dungeon_Costume_Collection2 = hp * Value.ValueCalculation.Calculation_Costume_Collection_Status();

        double dungeon_Costume_Schnauzer = 0;
        dungeon_Costume_Schnauzer = hp * Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP
             (CostumeDataJson.instance.Costume_04_Schnauzer_List[9].costume_level);

        double dungeon_Costume_Beagle_Ranger = 0;
        dungeon_Costume_Beagle_Ranger = hp * Value.ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP(CostumeDataJson.instance.Costume_02_Beagle_List[10].costume_level);


        m_maxHP = hp + dungeon_Treasure_Material_02 + dungeon_skill_FrenchPassive2 + dungeon_skill_DaengPassive2 + dungeon_Costume_Collection2 +
            dungeon_Costume_Schnauzer + dungeon_Costume_Beagle_Ranger;

        #endregion

        #region Cri_Dmg

        // Critical damage bonuses are added as flat values, not scaled by the base as the attack
        // and hp bonuses are.
        double criDmg = DogDataJson.instance.dogDataList[m_index].ch_cri_dmg;
        double dungeon_Treasure_Material_03 = Value.ValueCalculation.Calculation_Treasure_Material_03_Increase_CriDmg(TreasureDataJson.instance.treasureList[2].treasure_lv);
        double dungeon_skill_DaengPassive3 = 0;
        if (m_index == 0)
        {
            dungeon_skill_DaengPassive3 = Value.ValueCalculation.Calculation_Skill_Daeng_Passive_02_Scratch(CharSkillDataJson.instance.m_Passive_Daeng_List[1].skill_level);
        }

        double dungeon_skill_FrenchPassive3 = 0;
        dungeon_skill_FrenchPassive3 = Value.ValueCalculation.Calculation_Skill_French_Passive_03_Scratch(CharSkillDataJson.instance.m_Passive_French_List[2].skill_level);

        double dungeon_Costume_French = 0;
        dungeon_Costume_French = Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(CostumeDataJson.instance.Costume_03_French_List[9].costume_level);

        m_cri_dmg = criDmg + dungeon_Treasure_Material_03 + dungeon_skill_DaengPassive3 + dungeon_skill_FrenchPassive3 + dungeon_Costume_French;
        #endregion

        #region AttackSpeed

        // Attack speed bonuses are fractions of the base subtracted from it: base 1.5 with a
        // treasure fraction of 0.1 and a costume fraction of 0.05 gives 1.5 - 0.15 - 0.075 =
        // 1.275.
        double attack_Speed = DogDataJson.instance.dogDataList[m_index].ch_atk_speed;

        double dungeon_Treasure_Material_05 = attack_Speed * Value.ValueCalculation.Calculation_Treasure_Material_05_Increase_Atk_Speed(TreasureDataJson.instance.treasureList[4].treasure_lv);

        double dungeon_Costume_Schnauzer_2 = 0;
        dungeon_Costume_Schnauzer_2 = attack_Speed * Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(CostumeDataJson.instance.Costume_04_Schnauzer_List[11].costume_level);

        m_atkSpeed = attack_Speed - dungeon_Treasure_Material_05 - dungeon_Costume_Schnauzer_2;
        #endregion


        // In dungeon type 0 hp is refilled only on wave 1, so damage carries over to later waves;
        // type 1 always starts full; any other type leaves curHp unchanged.
        switch (DungeonManager.instance.dungeon_Type)
        {
            case 0:
                if (DungeonManager.instance.wave == 1)
                {
                    curHp = m_maxHP;

                }
                break;
            case 1:
                curHp = m_maxHP;
                break;
        }


        // Comes after every stat is computed and curHp is set.
        GetComponent<Dungeon_Dogs_Battle>().UpdateToStatus();

        // Adds to the shared total rather than assigning it, so calling this twice for the same
        // dog counts its max hp twice.
        Dungeon_Dogs.instance.MaxHp = Dungeon_Dogs.instance.MaxHp + m_maxHP;


        #region GetDog_Initialize
        // Each index jumps to its own slot with a longer duration (0.5 to 1.1 s), so the dogs land
        // one after another. The hp bar appears only when the jump completes, so an index outside
        // 0 to 3 never shows its bar.
        switch (m_index)
        {
            case 0:
                transform.DOLocalJump(new Vector2(-1f, 2.1f), 1, 1, 0.5f, false).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                break;
            case 1:
                transform.DOLocalJump(new Vector2(-2f, 1.2f), 1, 1, 0.7f, false).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                break;
            case 2:
                transform.DOLocalJump(new Vector2(-1.9f, 3f), 1, 1, 0.9f, false).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                break;
            case 3:
                transform.DOLocalJump(new Vector2(-2.85f, 2.1f), 1, 1, 1.1f, false).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                break;
        }
        #endregion

        #region DogsTranscendenceLevelCheck
        // A level of 0 is stored as 1 here; the stat calculations above used the raw value from
        // the dog data.
        m_t_lv = DogDataJson.instance.dogDataList[m_index].ch_transcendence_level;
        if (m_t_lv == 0)
        {
            m_t_lv = 1;
        }
        #endregion
    }

    /// <summary>
    /// Runs when the entry jump completes. Enabling the bar component starts its per-frame hp
    /// reads, and MaxValue is set from the m_maxHP just computed.
    /// </summary>
    private void Initialize_Hpbar()
    {
        

        m_Hpbar.SetActive(true);
        
        m_Hpbar.GetComponent<Dungeon_Dogs_Individual_HpBar>().enabled = true;

        

        #region Hpbar
        m_Hpbar.GetComponent<Dungeon_Dogs_Individual_HpBar>().MaxValue = m_maxHP;
        #endregion

        MainSoundManager.instance._Effect_Char_Move_Sound();

    }


    #region WaveCleared
    public void WaveClear()
    {
        // Hiding and disabling the bar stops its per-frame reads between waves; Initialize_Hpbar
        // turns it back on.
        m_Hpbar.SetActive(false);
        m_Hpbar.GetComponent<Dungeon_Dogs_Individual_HpBar>().enabled = false;
        // Dead dogs stay where they fell; living ones jump to the right with the same per-index
        // durations as the entry jump.
        if (isDead == false)
        {
            switch (m_index)
            {
                case 0:
                    transform.DOLocalJump(new Vector2(9f, 2.1f), 1, 1, 0.5f, false).SetEase(Ease.Linear).OnComplete(WaveClearSound); 
                    break;
                case 1:
                    transform.DOLocalJump(new Vector2(8f, 1.2f), 1, 1, 0.7f, false).SetEase(Ease.Linear).OnComplete(WaveClearSound);
                    break;
                case 2:
                    transform.DOLocalJump(new Vector2(8.1f, 3f), 1, 1, 0.9f, false).SetEase(Ease.Linear).OnComplete(WaveClearSound);
                    break;
                case 3:
                    transform.DOLocalJump(new Vector2(7.15f, 2.1f), 1, 1, 1.1f, false).SetEase(Ease.Linear).OnComplete(WaveClearSound);
                    break;
            }
        }
    }

    public void WaveClearSound()
    {
        MainSoundManager.instance._Effect_Char_Move_Sound();
    }

    #endregion

    #region Dead
    public void Dead_Dogs()
    {
        isDead = true;
        m_Rip.SetActive(true);
        // The grave marker drops while the sprite fades out, and RipEffect starts the smoke when
        // the drop ends.
        m_Rip.transform.DOLocalMoveY(-.6f, 0.45f).OnComplete(RipEffect);
        GetComponent<SpriteRenderer>().DOFade(0, 0.8f);
        m_Hpbar.SetActive(false);
        m_Hpbar.GetComponent<Dungeon_Dogs_Individual_HpBar>().enabled = false;
        // Removal happens before the retarget loop, so the living list no longer holds this dog
        // when TargetCheck runs.
        Dungeon_Dogs.instance.curDogs.Remove(this.gameObject);
        GetComponent<Dungeon_Dogs_Battle>().Battle_End();

        // Only monsters whose targetDog is this dog are told to recheck their target.
        for (int i = 0; i < Dungeon_MonsterManager.instance.m_curMonsters.Count; i++) {

            if (Dungeon_MonsterManager.instance.m_curMonsters[i].GetComponent<Dungeon_Monster_Status>().targetDog == this.gameObject)
            {
                Dungeon_MonsterManager.instance.m_curMonsters[i].GetComponent<Dungeon_Monster_Status>().TargetCheck();

            }
        }

        // Only dungeon type 1 ends here, once no living dogs remain.
        if(DungeonManager.instance.dungeon_Type == 1 && Dungeon_Dogs.instance.curDogs.Count <= 0)
        {
            DungeonManager.instance.DungeonClear();
        }



        
    }
    private void RipEffect()
    {
        m_Rip_Smog.SetActive(true);
        // Rebind resets the Animator so the smoke plays from its start each time.
        m_Rip_Smog.GetComponent<Animator>().Rebind();
 
    }
    #endregion


    
}

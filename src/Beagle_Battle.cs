/*
 * Drives one dog's automatic attack loop. Main_Battle_Start picks a target and starts the
 * _Beagle_Battle coroutine, which waits, rolls for a critical and subtracts damage from the
 * target's MonsterStatus. It then plays a tint, sound, effect and damage number, and either starts
 * a reward or calls Main_Battle_Start again for the next swing. UpdateToStatus copies stats from
 * the DaengStatus on the same object, and the BuffSystem singleton scales both the wait and the
 * damage. m_Critical and battleType are shared between the coroutine and the delayed effect and
 * font helpers, which read them when they run. Main_Battle_End stops the loop by name, which works
 * because Main_Battle_Start starts it by name.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Beagle_Battle : MonoBehaviour
{
    [Header("Status")]
    public int m_index;
    public double m_atk;
    public double m_atkSpeed;
    public double m_cri_rate;
    public double m_cri_damage;

    /// <summary>
    /// 0 when the last swing was a normal hit, 1 when it was a critical. It is set in
    /// _Beagle_Battle and read by DamageFont and by the effect helpers, including those that run
    /// through Invoke 0.1 s later.
    /// </summary>
    private int m_Critical;
    private float atkDelay;

    [Header("Skill Status")]
    public int m_skill_rate;
    public bool m_isCutScene;

    [Header("Monster Status")]
    public GameObject curMonster;
    public string battleType;

    void Start()
    {
        // Copied from DaengStatus. The effect helpers show an effect only when it is 1, and it is
        // the id passed to SkillCutScene.
        m_index = GetComponent<DaengStatus>().m_index;
        m_skill_rate = 5;
    }

    /// <summary>
    /// Copies attack, interval, critical chance and critical multiplier from DaengStatus. Until
    /// this runs the fields keep their serialized values, and the copies do not follow later
    /// DaengStatus changes until it is called again.
    /// </summary>
    public void UpdateToStatus()
    {
        m_atk = GetComponent<DaengStatus>().m_atk;
        m_atkSpeed = GetComponent<DaengStatus>().m_atkSpeed;
        m_cri_rate = GetComponent<DaengStatus>().m_cri_rate;
        m_cri_damage = GetComponent<DaengStatus>().m_cri_dmg;
    }

    public void Active_Skill()
    {
        // Random.Range with ints excludes the upper bound, so the roll is 0 to 99. A rate of 5
        // fires on 5 of those 100 values.
        int RandomRate = Random.Range(0, 100);

        if (RandomRate < m_skill_rate)
        {
            // Skipped while this dog's own flag or the global cut scene flag is set, so a
            // successful roll during a cut scene gives nothing.
            if (!m_isCutScene && !SkillCutScene.instance.isCutScene)
            {
                MainSoundManager.instance._Effect_Char_Skill_Beagle_Sound();

                GameObject go = Pooling_Effect.instance.GetPooled_Skill_Money();
                go.SetActive(true);
                go.GetComponent<Animator>().Rebind();

                // Bonus is the stage's base gold times the skill multiplier for the level of entry
                // 1 in the active skill list. If those came to 1000 and 3, the player gains 3000.
                double BonusGold = Value.ValueCalculation.CalculationStageGold(UserDataScript.instance.m_Stage) * Value.ValueCalculation.Calculation_Skill_Beagle_Active_GoldBomb(CharSkillDataJson.instance.m_ActiveList[1].skill_level);
                UserDataScript.instance.Update_Add_Gold(BonusGold);

                SkillCutScene.instance.CutScene(m_index);
            }
        }
    }

    public void Main_Battle_Start()
    {
        // A non-empty list means normal monsters remain, so the first one is attacked. The boss
        // becomes the target only once the list is empty.
        if(MapMonsterManager.instance.curMonsterList.Count != 0)
        {
            curMonster = MapMonsterManager.instance.curMonsterList[0];
            battleType = "Normal";
        }
        else if(MapMonsterManager.instance.curMonsterList.Count == 0)
        {
            curMonster = MapMonsterManager.instance.m_Boss;
            battleType = "Boss";
        }

        // Started by string so that StopCoroutine in Main_Battle_End can find it by the same name.
        StartCoroutine("_Beagle_Battle");
    }

    public IEnumerator _Beagle_Battle()
    {
        // The wait is the attack interval divided by the speed multiplier. An interval of 1.5 with
        // m_buffSpeed 3 waits 0.5 s, while m_buffSpeed 1 leaves it at 1.5 s.
        yield return new WaitForSeconds((float)m_atkSpeed / BuffSystem.instance.m_buffSpeed);

        // If the target is gone or the dogs have no HP, no swing happens and Main_Battle_Start is
        // not called, so the loop ends until something starts it again.
        if (curMonster != null && DaengDaengScript.instance.m_dogsHp > 0)
        {
            if (curMonster.GetComponent<MonsterStatus>().m_Hp > 0 && DaengDaengScript.instance.m_Phase == DaengPhase.Battle)
            {
                // Rebind resets the animator so each swing's trigger plays from its default state.
                // Its speed is then set to the speed multiplier so the animation keeps pace with
                // the shortened wait.
                GetComponent<Animator>().Rebind();
                yield return new WaitForSeconds(0.01f);
                GetComponent<Animator>().speed = BuffSystem.instance.m_buffSpeed;
                int criticalRoll = Random.Range(0, 100);
                double cri_atk = 0;

                // A roll from 0 to 99 that is below m_cri_rate is a critical. For example, a rate
                // of 10 makes 10 of the 100 rolls critical.
                if (criticalRoll >= m_cri_rate)
                {
                    GetComponent<Animator>().SetTrigger("Attack");
                    m_Critical = 0;
                }
                else
                {
                    GetComponent<Animator>().SetTrigger("Critical");
                    m_Critical = 1;
                    // Critical damage is base plus base times the multiplier. m_atk 100 with
                    // m_cri_damage 0.5 gives 150, before the attack buff is applied.
                    cri_atk = m_atk + (m_atk * m_cri_damage);
                }


                MainSoundManager.instance._Effect_Char_Atk_Beagle_Sound();
                if (m_Critical == 0)
                {
                    // HP drops at once, before the effect and font appear. With m_buffAtk 2, a
                    // normal hit of 100 removes 200 HP.
                    curMonster.GetComponent<MonsterStatus>().m_Hp -= m_atk * BuffSystem.instance.m_buffAtk;
                }
                else if (m_Critical == 1)
                {
                    curMonster.GetComponent<MonsterStatus>().m_Hp -= cri_atk * BuffSystem.instance.m_buffAtk;
                }

                // Tints the target orange over 0.1 s, then back to white over another 0.1 s.
                Sequence hitColor = DOTween.Sequence();
                hitColor.Append(curMonster.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.55f, 0.2f), 0.1f));
                hitColor.Append(curMonster.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.1f));

                switch(battleType)
                {
                    case "Normal":
                        // The effect runs 0.1 s later by method name, and it reads curMonster and
                        // m_Critical at that moment.
                        Invoke("Beagle_Effect", 0.1f);
                        break;

                    case "Boss":
                        Invoke("Beagle_Effect_Boss", 0.1f);
                        break;
                }

                // Every landed swing also rolls the gold skill.
                Active_Skill();

                // The number shown is the same buffed value that was subtracted from HP.
                string fontType = "Normal";
                if (m_Critical == 0)
                {
                    DamageFont(m_atk * BuffSystem.instance.m_buffAtk, fontType);
                }
                else if (m_Critical == 1)
                {
                    DamageFont(cri_atk * BuffSystem.instance.m_buffAtk, fontType);
                }




                // A reward starts only while m_rewardCount is 0, and the increment makes any later
                // hit on a dead target skip it; nothing here sets the counter back. The reward
                // coroutine runs on this component, so Main_Battle_End does not stop it.
                if (curMonster.GetComponent<MonsterStatus>().m_Hp <= 0)
                {
                    if (DaengDaengScript.instance.m_rewardCount == 0)
                    {
                        DaengDaengScript.instance.m_rewardCount++;
                        if (battleType == "Normal")
                        {
                            StartCoroutine(DaengDaengScript.instance.Battle_Reward());
                        }
                        else if (battleType == "Boss")
                        {
                            StartCoroutine(DaengDaengScript.instance.Battle_Reward_Boss());
                        }
                    }
                }
                else
                {
                    // The target survived, so Main_Battle_Start re-reads the target and starts a
                    // fresh coroutine for the next swing.
                    Main_Battle_Start();
                }
            }
        }
        else if (DaengDaengScript.instance.m_dogsHp <= 0)
        {
            // With the dogs at 0 HP the animator is reset and the loop ends with no further swing.
            GetComponent<Animator>().Rebind();
            yield return null;
        }
    }



    public void Main_Battle_End()
    {
        StopCoroutine("_Beagle_Battle");
    }

    /// <summary>
    /// Picks a pooled font object by type and m_Critical, then places it at the target. The Normal
    /// and Boss branches differ only in calling Init_Font or Init_Font_Boss. Every call in this
    /// class passes "Normal", so the critical flag chooses between the plain and critical fonts.
    /// </summary>
    private void DamageFont(double damage, string type)
    {
        switch(battleType)
        {
            case "Normal":
                GameObject go = null;
                switch (type)
                {
                    case "Normal":
                        if (m_Critical == 0)
                        {
                            go = Pooling_DamageFont.instance.GetPooled_DamageFont();
                        }
                        else if (m_Critical == 1)
                        {
                            go = Pooling_DamageFont.instance.GetPooled_DamageFont_Critical();
                        }
                        break;

                    case "Skill":
                        go = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();
                        break;
                }

                go.SetActive(true);
                go.GetComponent<MainDamageFont>().Init_Font(damage, curMonster.transform.position);
                break;

            case "Boss":
                GameObject go_boss = null;
                switch (type)
                {
                    case "Normal":
                        if (m_Critical == 0)
                        {
                            go_boss = Pooling_DamageFont.instance.GetPooled_DamageFont();
                        }
                        else if (m_Critical == 1)
                        {
                            go_boss = Pooling_DamageFont.instance.GetPooled_DamageFont_Critical();
                        }
                        break;

                    case "Skill":
                        go_boss = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();
                        break;
                }
                go_boss.SetActive(true);
                go_boss.GetComponent<MainDamageFont>().Init_Font_Boss(damage, curMonster.transform.position);
                break;
        }
    }

    /// <summary>
    /// For m_index 1 the hit effect appears one unit above the target: the plain effect at 0.45
    /// scale or the critical one at 0.6. Any other index leaves effect null, and nothing is shown.
    /// </summary>
    private void Beagle_Effect()
    {
        GameObject effect = null;
        Vector2 Scale = Vector2.zero;

        switch (m_index)
        {
            case 1: // Beagle
                switch (m_Critical)
                {
                    case 0: // Normal
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Attack();
                        Scale = new Vector2(0.45f, 0.45f);
                        break;
                    case 1: // Critical
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Critical();
                        Scale = new Vector2(0.6f, 0.6f);
                        break;
                }
                break;
        }

        Vector2 monsterPos = curMonster.transform.position;
        if (effect != null)
        {
            effect.transform.position = new Vector2(monsterPos.x, monsterPos.y + 1f);
            effect.transform.localScale = Scale;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// On bosses only criticals show an effect, 1.5 units above the target at 0.75 scale. Normal
    /// hits leave effect null, so nothing appears.
    /// </summary>
    private void Beagle_Effect_Boss()
    {
        GameObject effect = null;

        switch (m_index)
        {
            case 1: // Beagle
                switch (m_Critical)
                {
                    case 0: // Normal
                        effect = null;
                        break;
                    case 1: // Critical
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Critical();
                        break;
                }
                break;
        }

        Vector2 monsterPos = curMonster.transform.position;
        if (effect != null)
        {
            effect.transform.position = new Vector2(monsterPos.x, monsterPos.y + 1.5f);
            effect.transform.localScale = new Vector2(0.75f, 0.75f);
            effect.SetActive(true);
        }
    }
}

/*
 * Runs this dog's automatic attack loop against the current map target. Main_Battle_Start picks
 * the first monster in MapMonsterManager's current list, or the boss when that list is empty, and
 * starts the Main_Battle coroutine. Each swing waits out the attack interval, rolls a critical,
 * subtracts HP, flashes the sprite, schedules a hit effect, may fire the meteor skill and shows a
 * damage number. It then restarts itself through Main_Battle_Start while the target lives. The
 * private m_Critical flag set by each swing is read afterwards by Active_Skill, DamageFont and the
 * delayed effect methods. UpdateToStatus has to run first, since nothing else here fills the
 * attack stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Daeng_Battle : MonoBehaviour
{
    [Header("Status")]
    public int m_index;
    public double m_atk;
    public double m_atkSpeed;
    /// <summary>
    /// Critical chance in percent, compared with an integer roll from 0 to 99.
    /// </summary>
    public double m_cri_rate;
    /// <summary>
    /// Extra damage on a critical, as a fraction of m_atk: 0.5 turns an attack of 100 into 150.
    /// </summary>
    public double m_cri_damage;

    /// <summary>
    /// m_skill_rate is the meteor chance in percent, set to 5 in Start, and m_isCutScene blocks the
    /// skill while it is set.
    /// </summary>
    [Header("Skill Status")]
    public int m_skill_rate;
    public bool m_isCutScene;
    

    [Header("Monster Status")]
    public GameObject curMonster;
    /// <summary>
    /// Holds either "Normal" or "Boss", set in Main_Battle_Start; every switch below branches on
    /// these two exact strings.
    /// </summary>
    public string battleType;

    /// <summary>
    /// Set to 0 for a plain hit and 1 for a critical on each swing. The skill and font code reads
    /// it later, and so do the effects run by Invoke 0.1 seconds afterwards.
    /// </summary>
    private int m_Critical;
    private float atkDelay;

    private void Start()
    {        
        // The index comes from the sibling DaengStatus, and Active_Effect only spawns effects when
        // it is 0.
        m_index = GetComponent<DaengStatus>().m_index;
        m_skill_rate = 5;

        atkDelay = 0;
    }

    /// <summary>
    /// Copies the attack stats from DaengStatus. Until it runs they keep their earlier values, so
    /// call it after any stat change and before Main_Battle_Start.
    /// </summary>
    public void UpdateToStatus()
    {
        m_atk = GetComponent<DaengStatus>().m_atk;
        m_atkSpeed = GetComponent<DaengStatus>().m_atkSpeed;
        m_cri_rate = GetComponent<DaengStatus>().m_cri_rate;
        m_cri_damage = GetComponent<DaengStatus>().m_cri_dmg;
    }   
   
   public void Active_Skill(Vector2 targetPos, int cri) 
    {
        // Integer Random.Range excludes the upper bound, so Per runs from 0 to 99 and a rate of 5
        // passes on 0 to 4, five chances in 100. Both the local and the global cut-scene flags
        // must also be clear.
        int Per = Random.Range(0, 100);

        if (Per < m_skill_rate && !m_isCutScene && !SkillCutScene.instance.isCutScene)
        { 
            GameObject skill_Meteo = Pooling_Effect.instance.GetPooled_Skill_Meteo();
            skill_Meteo.SetActive(true);                   
            skill_Meteo.GetComponent<SkillEffects_Meteo>().Initialize_Meteo(targetPos);
                        
            double temp_damage = 0;

            if (m_Critical == 0)
            {
                // Meteor damage is m_atk plus m_atk times the value computed from the level of the
                // first active skill: with m_atk 100 and a computed 0.3, that gives 130.
                temp_damage = (m_atk + (m_atk * Value.ValueCalculation.Calculation_Skill_Daeng_Active_Meteo(CharSkillDataJson.instance.m_ActiveList[0].skill_level)));
            }
            else if (m_Critical == 1)
            {
                // On a critical swing, as recorded in m_Critical, the same sum is doubled, so 130
                // becomes 260.
                temp_damage = ((m_atk + (m_atk * Value.ValueCalculation.Calculation_Skill_Daeng_Active_Meteo(CharSkillDataJson.instance.m_ActiveList[0].skill_level))) * 2);
            }

            // The attack buff scales the result before it leaves the monster's HP, so a buff of 2
            // turns 260 into 520.
            double damage = temp_damage * BuffSystem.instance.m_buffAtk;

            curMonster.GetComponent<MonsterStatus>().m_Hp -= damage;
            DamageFont(damage, "Skill");

            // The cut scene for this character's index plays only after the meteor damage and its
            // font are applied.
            SkillCutScene.instance.CutScene(m_index);
        }
    }

    public void Main_Battle_Start()
    {
        if (MapMonsterManager.instance.curMonsterList.Count != 0)
        {
            curMonster = MapMonsterManager.instance.curMonsterList[0];
            battleType = "Normal";
        }
        else if (MapMonsterManager.instance.curMonsterList.Count == 0)
        {
            curMonster = MapMonsterManager.instance.m_Boss;
            battleType = "Boss";
        }

        // The coroutine is started by name so that Main_Battle_End can stop it with the same
        // string.
        StartCoroutine("Main_Battle");
    }

    public IEnumerator Main_Battle()
    {
        // The wait is the attack interval divided by the speed buff: an interval of 1.5 with a
        // buff of 1.5 waits 1 second.
        yield return new WaitForSeconds((float)m_atkSpeed / BuffSystem.instance.m_buffSpeed);

        // If the target is gone, the phase is not Battle, or the target's HP is already at or
        // below zero, the coroutine ends without scheduling another swing.
        if (curMonster != null && DaengDaengScript.instance.m_dogsHp > 0)
        {
            if (curMonster.GetComponent<MonsterStatus>().m_Hp > 0 && DaengDaengScript.instance.m_Phase == DaengPhase.Battle)
            {
                // Rebind resets the Animator before each swing. After the short wait, its playback
                // speed is set from the same speed buff that shortened the interval.
                GetComponent<Animator>().Rebind();
                yield return new WaitForSeconds(0.01f);
                GetComponent<Animator>().speed = (float)BuffSystem.instance.m_buffSpeed;
                
                int criticalRoll = Random.Range(0, 100);
                double cri_atk = 0;

                // A critical happens when the roll is below m_cri_rate, so a rate of 10 crits on
                // rolls 0 to 9, which is 10 chances in 100, and a rate of 0 never crits.
                if (criticalRoll >= m_cri_rate)
                {
                    GetComponent<Animator>().SetTrigger("Attack");
                    m_Critical = 0;
                }
                else
                {
                    GetComponent<Animator>().SetTrigger("Critical");
                    m_Critical = 1;
                    cri_atk = m_atk + (m_atk * m_cri_damage);
                }

                MainSoundManager.instance._Effect_Char_Atk_Daeng_Sound();

                if (m_Critical == 0)
                {
                    curMonster.GetComponent<MonsterStatus>().m_Hp -= (m_atk * BuffSystem.instance.m_buffAtk);
                }
                else if (m_Critical == 1)
                {
                    curMonster.GetComponent<MonsterStatus>().m_Hp -= (cri_atk * BuffSystem.instance.m_buffAtk);
                }

                // The monster's sprite tints orange for 0.1 seconds and then returns to white.
                Sequence hitColor = DOTween.Sequence();
                hitColor.Append(curMonster.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.55f, 0.2f), 0.1f))
                        .Append(curMonster.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.1f));

                Vector2 SkillPos = new Vector2();

                switch (battleType)
                {
                    case "Normal":
                        // The effect runs 0.1 seconds later and reads m_Critical and curMonster at
                        // that time. For a boss, the meteor aims 0.2 left of and 0.7 above the
                        // boss position.
                        Invoke("Active_Effect", 0.1f);
                        SkillPos = curMonster.transform.position;
                        break;

                    case "Boss":
                        Invoke("Active_Effect_Boss", 0.1f);
                        SkillPos = new Vector2(curMonster.transform.position.x - 0.2f, curMonster.transform.position.y + 0.7f);
                        break;
                }                

                // The skill roll comes after this swing's damage, so the meteor can land on a
                // monster whose HP is already at or below zero.
                Active_Skill(SkillPos, m_Critical);

                string fontType = "Normal";

                if (m_Critical == 0)
                {
                    DamageFont(m_atk * BuffSystem.instance.m_buffAtk, fontType);
                }
                else if (m_Critical == 1)
                {
                    DamageFont(cri_atk * BuffSystem.instance.m_buffAtk, fontType);
                }

                // Zero HP ends this loop. Only a hit that finds m_rewardCount at 0 raises it and
                // starts the reward coroutine for battleType, so other attackers sharing that
                // counter start none.
                if (curMonster.GetComponent<MonsterStatus>().m_Hp <= 0)
                {
                    if (DaengDaengScript.instance.m_rewardCount == 0)
                    {
                        DaengDaengScript.instance.m_rewardCount++;

                        if (battleType == "Normal")
                        {
                            StartCoroutine(DaengDaengScript.instance.Battle_Reward());
                        }
                        else if(battleType == "Boss")
                        {
                            StartCoroutine(DaengDaengScript.instance.Battle_Reward_Boss());
                        }                        
                    }
                }
                else
                {
                    // Otherwise the loop continues by picking the target again, which switches to
                    // the boss once the monster list is empty, and starting a fresh coroutine.
                    Main_Battle_Start();
                }
            }
        }
        else if (DaengDaengScript.instance.m_dogsHp <= 0)
        {
            // With the dogs' HP gone, the Animator is reset and nothing further is scheduled.
            GetComponent<Animator>().Rebind();
            yield return null;
        }
    }

    public void Main_Battle_End()
    {        
        StopCoroutine("Main_Battle");
    }


    /// <summary>
    /// Takes a pooled damage number and shows it at the monster. Type "Normal" picks the plain or
    /// critical prefab by m_Critical, type "Skill" picks the skill prefab, and battleType chooses
    /// between Init_Font and Init_Font_Boss.
    /// </summary>
    void DamageFont(double damage, string type)
    {
        switch (battleType)
        {
            case "Normal":

                GameObject fontObject = null;

                switch (type)
                {
                    case "Normal":
                        if (m_Critical == 0)
                        {
                            fontObject = Pooling_DamageFont.instance.GetPooled_DamageFont();
                        }
                        else if (m_Critical == 1)
                        {
                            fontObject = Pooling_DamageFont.instance.GetPooled_DamageFont_Critical();
                        }
                        break;

                    case "Skill":

                        fontObject = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();
                        break;
                }

                fontObject.SetActive(true);
                fontObject.GetComponent<MainDamageFont>().Init_Font(damage, curMonster.transform.position);
                break;

            case "Boss":
                
                GameObject fontObject_Boss = null;

                switch (type)
                {
                    case "Normal":
                        if (m_Critical == 0)
                        {
                            fontObject_Boss = Pooling_DamageFont.instance.GetPooled_DamageFont();
                        }
                        else if (m_Critical == 1)
                        {
                            fontObject_Boss = Pooling_DamageFont.instance.GetPooled_DamageFont_Critical();
                        }
                        break;

                    case "Skill":

                        fontObject_Boss = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();
                        break;
                }

                fontObject_Boss.SetActive(true);
                fontObject_Boss.GetComponent<MainDamageFont>().Init_Font_Boss(damage, curMonster.transform.position);
                break;
        }       
    }

    /// <summary>
    /// Places the pooled hit effect one unit above the monster, scaled 0.45 for a plain hit and 0.6
    /// for a critical. Only m_index 0 has an entry, so other indexes show nothing.
    /// </summary>
    void Active_Effect()
    {
        GameObject effect = null;
        Vector2 effectScale = Vector2.zero;

        switch (m_index)
        {
            case 0: // 대댕이

                switch (m_Critical)
                {
                    case 0:
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Attack();
                        effectScale = new Vector2(0.45f, 0.45f);
                        break;

                    case 1:
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Critical();
                        effectScale = new Vector2(0.6f, 0.6f);
                        break;
                }
                break;
        }

        Vector2 monsterPos = curMonster.transform.position;

        if (effect != null)
        {
            effect.transform.position = new Vector2(monsterPos.x, monsterPos.y + 1);
            effect.transform.localScale = effectScale;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// For a boss, plain hits show no effect. A critical puts the critical effect 1.5 units above
    /// the boss at scale 0.75.
    /// </summary>
    void Active_Effect_Boss()
    {
        GameObject effect = null;

        switch (m_index)
        {
            case 0: // 대댕이

                switch (m_Critical)
                {
                    case 0:
                        effect = null;
                        break;

                    case 1:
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

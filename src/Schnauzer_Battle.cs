/*
 * Runs the Schnauzer's automatic attack loop and its stun skill. Main_Battle_Start picks the first
 * current monster, or the boss when the list is empty, and starts _Schnauzer_Battle by name. Each
 * swing waits out the interval, rolls a critical, subtracts HP, flashes the sprite, invokes a hit
 * effect, and calls Active_Skill. It then shows the damage number and either starts the reward
 * once or restarts itself. Active_Skill recomputes its chance from the skill level on every call
 * and stuns the target. The private m_Critical flag ties each swing to its font and delayed
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Schnauzer_Battle : MonoBehaviour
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
    /// Extra critical damage as a fraction of m_atk: 1.0 doubles the hit.
    /// </summary>
    public double m_cri_damage;

    /// <summary>
    /// m_skill_rate is a double because Active_Skill sets it to a computed fraction times 100, so
    /// the 0 from Start is replaced on every call.
    /// </summary>
    [Header("Skill Status")]
    public double m_skill_rate;
    public bool m_isCutScene;


    [Header("Monster Status")]
    public GameObject curMonster;
    /// <summary>
    /// Holds "Normal" or "Boss", which decides the bash offset, the effect method and the font
    /// initializer.
    /// </summary>
    public string battleType;

    /// <summary>
    /// Set to 1 on a critical swing and 0 otherwise, then read by DamageFont and by the effect
    /// methods when their Invoke fires.
    /// </summary>
    private int m_Critical;
    private float atkDelay;

    private void Start()
    {
        // m_index comes from DaengStatus, and Schnauzer_Effect only spawns effects when it is 3.
        m_index = GetComponent<DaengStatus>().m_index;
        m_skill_rate = 0;
        atkDelay = 0;
    }

    /// <summary>
    /// Copies the attack stats from DaengStatus; run it before starting battle and after any stat
    /// change.
    /// </summary>
    public void UpdateToStatus()
    {
        m_atk = GetComponent<DaengStatus>().m_atk;
        m_atkSpeed = GetComponent<DaengStatus>().m_atkSpeed;
        m_cri_rate = GetComponent<DaengStatus>().m_cri_rate;
        m_cri_damage = GetComponent<DaengStatus>().m_cri_dmg;
    }

    public void Active_Skill(Vector2 SkillPos) // 스킬사용
    {
        // Holds an integer roll from 0 to 99, stored as a double.
        double StunRand = Random.Range(0, 100);
        // The rate is the value computed from the level of the entry at index 3 of the active
        // list, times 100. A computed 0.07 gives 7, so rolls 0 to 6 stun, seven chances in 100.
        m_skill_rate = (Value.ValueCalculation.Calculation_Skill_Schnauzer_Active_Stun(CharSkillDataJson.instance.m_ActiveList[3].skill_level)) * 100;

        if (StunRand < m_skill_rate && !m_isCutScene && !SkillCutScene.instance.isCutScene)
        {
            MainSoundManager.instance._Effect_Char_Skill_Schnauzer_Sound();

            // The incoming position is replaced by the monster's, then offset by target type. The
            // bash mark ends up at x+0.35, y+1.2 above a normal monster and x+0.65, y+2.6 above
            // the boss.
            SkillPos = curMonster.transform.position;

            // The stun is applied to the target before any visual is shown.
            curMonster.GetComponent<MonsterStatus>().Condition_Stun();

            switch (battleType)
            {
                case "Normal":
                    SkillPos = new Vector2(curMonster.transform.position.x + 0.35f, curMonster.transform.position.y + 1.2f);
                    break;

                case "Boss":
                    SkillPos = new Vector2(curMonster.transform.position.x + 0.65f, curMonster.transform.position.y + 2.6f);
                    break;
            }

            GameObject skill_Bash = Pooling_Effect.instance.GetPooled_Skill_Bash();
            skill_Bash.SetActive(true);
            // A zero-duration DOMove puts the reused bash object in place at once, and Rebind
            // restarts its animation from the beginning.
            skill_Bash.transform.DOMove(new Vector2(SkillPos.x, SkillPos.y), 0f);
            skill_Bash.GetComponent<Animator>().Rebind();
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

        // Started by name so that Main_Battle_End can stop it with the same string.
        StartCoroutine("_Schnauzer_Battle");
    }

    public IEnumerator _Schnauzer_Battle()
    {
        // The interval is divided by the speed buff: an interval of 1.2 with a buff of 1.5 waits
        // 0.8 seconds.
        yield return new WaitForSeconds((float)m_atkSpeed / BuffSystem.instance.m_buffSpeed);

        // A missing target, a phase other than Battle, or a target already at zero HP ends the
        // coroutine with no further swing.
        if (curMonster != null && DaengDaengScript.instance.m_dogsHp > 0)
        {
            if (curMonster.GetComponent<MonsterStatus>().m_Hp > 0 && DaengDaengScript.instance.m_Phase == DaengPhase.Battle)
            {
                // The Animator is reset before each swing, and after the 0.01 second wait its
                // speed is matched to the speed buff.
                GetComponent<Animator>().Rebind();
                yield return new WaitForSeconds(0.01f);
                GetComponent<Animator>().speed = (float)BuffSystem.instance.m_buffSpeed;

                int criticalRoll = Random.Range(0, 100);
                double cri_atk = 0;

                // A critical happens when the roll is below m_cri_rate, so a rate of 10 gives 10
                // chances in 100.
                if (criticalRoll >= m_cri_rate)
                {
                    GetComponent<Animator>().SetTrigger("Attack");
                    m_Critical = 0;
                }
                else
                {
                    GetComponent<Animator>().SetTrigger("Critical");
                    m_Critical = 1;
                    // With m_atk 80 and m_cri_damage 1.0, the critical is 160, before the attack
                    // buff scales it.
                    cri_atk = m_atk + (m_atk * m_cri_damage);
                }

                MainSoundManager.instance._Effect_Char_Atk_Schnauzer_Sound();

                if (m_Critical == 0)
                {
                    curMonster.GetComponent<MonsterStatus>().m_Hp -= (m_atk * BuffSystem.instance.m_buffAtk);
                }
                else if (m_Critical == 1)
                {
                    curMonster.GetComponent<MonsterStatus>().m_Hp -= (cri_atk * BuffSystem.instance.m_buffAtk);
                }

                // The sprite flashes orange for 0.1 seconds, then back to white.
                Sequence hitColor = DOTween.Sequence();
                hitColor.Append(curMonster.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.55f, 0.2f), 0.1f))
                        .Append(curMonster.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.1f));

                Vector2 SkillPos = new Vector2();

                switch (battleType)
                {
                    case "Normal":
                        // The effect is delayed 0.1 seconds and uses m_Critical and curMonster as
                        // they stand then.
                        Invoke("Schnauzer_Effect", 0.1f);
                        SkillPos = curMonster.transform.position;
                        break;

                    case "Boss":
                        Invoke("Schnauzer_Effect_Boss", 0.1f);
                        SkillPos = new Vector2(curMonster.transform.position.x - 0.2f, curMonster.transform.position.y + 0.7f);
                        break;
                }

                // The stun roll runs on every swing that gets this far, after this swing's damage
                // and before its damage number.
                Active_Skill(SkillPos);

                string fontType = "Normal";

                if (m_Critical == 0)
                {
                    DamageFont(m_atk * BuffSystem.instance.m_buffAtk, fontType);
                }
                else if (m_Critical == 1)
                {
                    DamageFont(cri_atk * BuffSystem.instance.m_buffAtk, fontType);
                }

                // Only the hit that finds m_rewardCount at 0 raises it and starts the reward for
                // battleType, so other attackers sharing the counter start none, and this loop
                // stops.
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
                    // While the target lives, the target is picked again and a new coroutine
                    // starts, which moves on to the boss once the monster list is empty.
                    Main_Battle_Start();
                }
            }
        }
        else if (DaengDaengScript.instance.m_dogsHp <= 0)
        {
            // When the dogs' HP is gone, only the Animator is reset.
            GetComponent<Animator>().Rebind();
            yield return null;
        }
    }

    public void Main_Battle_End()
    {
        StopCoroutine("_Schnauzer_Battle");
    }

    /// <summary>
    /// Pulls a pooled damage number. Type "Normal" uses the plain or critical prefab depending on
    /// m_Critical, type "Skill" uses the skill prefab, and battleType selects Init_Font or
    /// Init_Font_Boss at the monster's position.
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
    /// Spawns the hit effect one unit above the monster at scale 0.45, or 0.6 on a critical. Only
    /// m_index 3 has an entry, so other indexes show nothing.
    /// </summary>
    void Schnauzer_Effect()
    {
        GameObject effect = null;
        Vector2 effectScale = Vector2.zero;

        switch (m_index)
        {
            case 3: // 슈나우저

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
    /// Against a boss, plain hits show no effect. A critical places the critical effect 1.5 units
    /// above the boss at scale 0.75.
    /// </summary>
    void Schnauzer_Effect_Boss()
    {
        GameObject effect = null;

        switch (m_index)
        {
            case 3: // 슈나우저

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

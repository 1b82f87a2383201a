/*
 * Holds one monster's combat stats and runs its attack loop against the dogs' shared HP pool.
 * SetMonster_Normal or SetMonster_Boss starts from the stage's base attack and HP, subtracts
 * treasure and costume reductions, and applies extra multipliers for bosses. StartBattle or
 * StartBattle_Boss then launches a coroutine. It waits m_atkSpeed seconds, lunges with a DOTween
 * sequence, subtracts m_atk from DaengDaengScript.m_dogsHp, and restarts itself until the dogs or
 * the monster reach zero. Stun pauses attacks, status-down shrinks the stats, and Monster_Dead
 * fades the sprite and deactivates normal monsters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MonsterStatus : MonoBehaviour
{
    public int m_index;                         // オブジェクトが重ならないためのindex抽選
    public int m_dir;

    public double m_atk;                        // 攻撃力
    public double m_MaxHp;                      // HP
    public double m_Hp;                         // HP

    public float m_atkSpeed;                    // 攻撃速度

    private double origin_atk;
    private double origin_hp;

    public GameObject m_HpBar;
    public GameObject curBlock;
    public GameObject Effect_Dead;
    public GameObject Effect_Sturn;
    public GameObject Effect_Curse;

    public Vector3 curPos;

    private bool isBattle;
    [Header("Condition")]
    public bool is_condition = false;
    public float time_Condition_StatusDown;
    public float time_Condition_Stun;

    private bool isBoss = false;

    /// <summary>
    /// Counts a stun down. End_Condition_Stun runs once, on the frame the timer crosses zero, and
    /// only when a stun was active.
    /// </summary>
    private void Update()
    {
        if (time_Condition_Stun > 0)
        {
            time_Condition_Stun -= Time.deltaTime;

            if (time_Condition_Stun <= 0)
            {
                End_Condition_Stun();
            }
        }
    }

    /// <summary>
    /// Each reduction is a fraction of the stage base. If stage_atk is 100 and the treasure and
    /// costume calculations return 0.1 and 0.05, then m_atk = 100 - 10 - 5 = 85. HP follows the
    /// same pattern.
    /// </summary>
    private void Get_Status()
    {

        double livingDogCount = 0;

        for (int i = 0; i < DaengDaengScript.instance.m_Dogs.Count; i++)
        {
            if (DaengDaengScript.instance.m_Dogs[i].activeInHierarchy == true)
            {
                livingDogCount++;
            }
        }

        double m_temp_atk = 0;
        m_temp_atk = MapMonsterManager.instance.stage_atk;
        double m_down_atk = 0;
        // treasureList[7] feeds the attack reduction, and treasureList[8] feeds the HP reduction
        // further down.
        m_down_atk = m_temp_atk * Value.ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(TreasureDataJson.instance.treasureList[7].treasure_lv);

        double m_costumeEffect_atk = 0;
        // The French Xmas costume (index 12 of Costume_03_French_List) lowers monster attack.
        m_costumeEffect_atk = m_temp_atk * Value.ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(CostumeDataJson.instance.Costume_03_French_List[12].costume_level);

        m_atk = m_temp_atk - m_down_atk - m_costumeEffect_atk;

        origin_atk = m_atk;

        double m_temp_Hp = 0;
        m_temp_Hp = MapMonsterManager.instance.stage_hp;
        double m_down_Hp = 0;
        m_down_Hp = m_temp_Hp * Value.ValueCalculation.Calculation_Treasure_Material_09_Decrease_Monster_Hp(TreasureDataJson.instance.treasureList[8].treasure_lv);

        double m_costumeEffect_Hp = 0;
        m_costumeEffect_Hp = m_temp_Hp * Value.ValueCalculation.Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp(CostumeDataJson.instance.Costume_04_Schnauzer_List[12].costume_level);

        m_MaxHp = m_temp_Hp - m_down_Hp - m_costumeEffect_Hp;
        origin_hp = m_MaxHp;

        // A freshly set-up monster starts at full HP.
        m_Hp = m_MaxHp;
    }

    public void SetMonster_Normal()
    {
        isBoss = false;

        Get_Status();

        // A higher buff speed shortens the wait between attacks. With m_buffSpeed at 2, normal
        // monsters wait 0.6 s and bosses wait 0.5 s.
        m_atkSpeed = 1.2f / BuffSystem.instance.m_buffSpeed;
        this.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);

        // curPos is the home point that lunges return to and that ShakePosition snaps back to.
        // TileData calls this method when the spawn drop lands, so curPos is the resting spot.
        curPos = this.transform.position;
    }

    public void SetMonster_Boss()
    {
        isBoss = true;

        Get_Status();

        // Every 100th stage uses the stronger multipliers. Stage 200 gives 3x attack and 10x HP,
        // while stage 150 gives 2x and 5x.
        if (UserDataScript.instance.m_Stage % 100 == 0)
        {
            m_atk = m_atk * 3;
            m_MaxHp = m_MaxHp * 10;
        }
        else if (UserDataScript.instance.m_Stage % 100 != 0)
        {
            m_atk = m_atk * 2;
            m_MaxHp = m_MaxHp * 5;
        }

        // The origins are re-recorded so they include the boss multipliers.
        origin_atk = m_atk;
        origin_hp = m_MaxHp;

        m_Hp = m_MaxHp;

        m_atkSpeed = 1f / BuffSystem.instance.m_buffSpeed;
        this.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);

        curPos = this.transform.position;
    }

    public void StartBattle()
    {
        // The coroutine is started by name so that StopCoroutine with the same string can end it.
        StartCoroutine("Monster_Battle");
    }

    public void EndBattle()
    {
        StopCoroutine("Monster_Battle");
        
        m_HpBar.SetActive(false);
    }

    public void Reset_Battle() 
    {
        // Stops whichever attack loop is running, whether normal or boss.
        StopAllCoroutines();
        m_HpBar.SetActive(false);
    }

    public IEnumerator Monster_Battle()
    {
        // The dog's position is captured before the wait, so the lunge aims where the dog stood
        // when this round began.
        Vector3 pos = new Vector3(DaengDaengScript.instance.m_DaengDaeng.transform.position.x, DaengDaengScript.instance.m_DaengDaeng.transform.position.y, 0);


        yield return new WaitForSeconds(m_atkSpeed);

        if (m_Hp > 0)
        {
            if (is_condition == false)
            {
                // Running tweens, such as a shake, are killed before the lunge so they don't
                // compete for the position.
                transform.DOKill(false);
                GetComponent<Animator>().enabled = false;

                Sequence s = DOTween.Sequence();


                // The monster turns to face the dog. If both x positions are equal, flipX and
                // m_dir keep their previous values.
                if (DaengDaengScript.instance.m_DaengDaeng.transform.position.x > this.transform.position.x)
                {
                    GetComponent<SpriteRenderer>().flipX = true;
                    GetComponent<MonsterStatus>().m_dir = 0;
                }
                else if (DaengDaengScript.instance.m_DaengDaeng.transform.position.x < this.transform.position.x)
                {
                    GetComponent<SpriteRenderer>().flipX = false;
                    GetComponent<MonsterStatus>().m_dir = 1;
                }



                if (m_dir == 0)
                {
                    // The sequence snaps home, lunges to 0.7 left of and 0.6 below the dog, then
                    // returns. The lunge gets faster as buff speed rises. IdleAnim restores the
                    // animator at the end.
                    s.Append(transform.DOMove(new Vector3(curPos.x, curPos.y, 0), 0.2f).SetEase(Ease.Linear));
                    s.Append(transform.DOMove(new Vector3(pos.x - 0.7f, pos.y - 0.6f, -0.2f), 0.2f / BuffSystem.instance.m_buffSpeed).SetEase(Ease.OutElastic));
                    s.Append(transform.DOMove(new Vector3(curPos.x, curPos.y, 0), 0.2f).SetEase(Ease.Linear)).OnComplete(IdleAnim);
                }
                else if (m_dir == 1)
                {
                    s.Append(transform.DOMove(new Vector3(curPos.x, curPos.y, 0), 0.2f).SetEase(Ease.Linear));
                    s.Append(transform.DOMove(new Vector3(pos.x + 0.7f, pos.y - 0.6f, -0.2f), 0.2f / BuffSystem.instance.m_buffSpeed).SetEase(Ease.OutElastic));
                    s.Append(transform.DOMove(new Vector3(curPos.x, curPos.y, 0), 0.2f).SetEase(Ease.Linear)).OnComplete(IdleAnim);
                }

                // isBattle blocks ShakePosition until IdleAnim clears it.
                isBattle = true;

                // The evade chance is in percent. Random.Range with int bounds returns 0..99, and
                // a hit lands only when the roll is above the rate. With a rate of 20, rolls
                // 21..99 hit, which is 79 out of 100.
                double evadeRate = Value.ValueCalculation.Calculation_Skill_French_Passive_05_Shadower(CharSkillDataJson.instance.m_Passive_French_List[4].skill_level) * 100;

                double evadeRoll = Random.Range(0, 100);

                if (evadeRoll > evadeRate) 
                {
                    DaengDaengScript.instance.m_dogsHp -= m_atk;

                    // A hit is reflected when the roll is below this rate, so a rate of 15
                    // reflects on rolls 0..14. A reflection deals the monster's own m_atk back to
                    // itself.
                    double reflectRate = Value.ValueCalculation.Calculation_Skill_Daeng_Passive_05_Reflection(CharSkillDataJson.instance.m_Passive_Daeng_List[4].skill_level) * 100f;

                    double reflectRoll = Random.Range(0, 100);

                    if (reflectRoll < reflectRate)
                    {
                        Debug.Log("Reflection");

                        m_Hp -= m_atk;
                    }
                }   
                else
                {
                    Debug.Log("Evade");
                }
            }

            // This check runs even while the monster is stunned. The loop stays alive and attacks
            // resume once the stun ends.
            if (DaengDaengScript.instance.m_dogsHp <= 0)
            {
                EndBattle();

                GameManager.instance.Initialize_Dead();

                DaengDaengScript.instance.Dead_Battle();
            }
            else
            {
                // Instead of looping inside, the method starts a fresh coroutine each round, and
                // each new round reads m_atkSpeed again.
                StartBattle();
            }
        }
        else
        {
            // Once m_Hp is at or below zero, the loop is not rescheduled and stops.
            yield return null;
        }
    }

    /// <summary>
    /// Gives hit feedback when the monster is not mid-lunge. It snaps back to curPos and shakes for
    /// 0.2 s with strength 0.5 and 50 vibrations, fading out.
    /// </summary>
    public void ShakePosition()
    {
        if (isBattle == false)
        {
            transform.DOKill(false);
            transform.position = curPos;
            transform.DOShakePosition(0.2f, 0.5f, 50, 90, false, true);
        }
    }

    public void StartBattle_Boss()
    {
        // The string has to match the coroutine's method name, Monstet_Battle_Boss, exactly, for
        // both StartCoroutine and StopCoroutine to find it.
        StartCoroutine("Monstet_Battle_Boss");
    }

    public void EndBattle_Boss()
    {
        StopCoroutine("Monstet_Battle_Boss");

        m_HpBar.SetActive(false);
    }

    /// <summary>
    /// Uses the same timing and death check as Monster_Battle. The boss lunges a fixed 0.85 left
    /// and 0.45 down from its own curPos and always deals m_atk, with no evade or reflection rolls.
    /// </summary>
    public IEnumerator Monstet_Battle_Boss()
    {
        yield return new WaitForSeconds(m_atkSpeed);

        if (m_Hp > 0)
        {
            if (is_condition == false)
            {
                transform.DOKill(false);
                GetComponent<Animator>().enabled = false;

                Sequence s = DOTween.Sequence();

                s.Append(transform.DOMove(new Vector3(curPos.x - 0.85f, curPos.y - 0.45f, -0.2f), 0.2f / BuffSystem.instance.m_buffSpeed).SetEase(Ease.OutElastic));
                s.Append(transform.DOMove(new Vector3(curPos.x, curPos.y, -0.2f), 0.2f).SetEase(Ease.Linear)).OnComplete(IdleAnim);

                DaengDaengScript.instance.m_dogsHp -= m_atk;
            }

            if (DaengDaengScript.instance.m_dogsHp <= 0)
            {
                EndBattle_Boss();

                GameManager.instance.Initialize_Dead();

                DaengDaengScript.instance.Dead_Battle();
            }
            else
            {
                StartBattle_Boss();
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Runs at the end of every lunge. It clears isBattle and rebinds the animator so the idle
    /// animation restarts from its default state.
    /// </summary>
    private void IdleAnim() 
    {
        isBattle = false;
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Rebind();
    }
    /// <summary>
    /// The dead effect plays only for normal monsters, but both kinds have their conditions and
    /// effects cleared.
    /// </summary>
    public void Monster_Dead()
    {
        GetComponent<SpriteRenderer>().DOFade(0f, 0.8f).OnComplete(DeadEffect_End);

        MainSoundManager.instance._Effect_Monster_Dead_Sound();

        if (isBoss == false)
        {
            Effect_Dead.GetComponent<Animator>().Rebind();
            Effect_Dead.SetActive(true);
        }
        is_condition = false;
        Effect_Sturn.SetActive(false);
        Effect_Curse.SetActive(false);
    }

    /// <summary>
    /// Runs when the 0.8 s fade ends. Only a normal monster is deactivated, so a faded boss stays
    /// active.
    /// </summary>
    private void DeadEffect_End()
    {
        if (isBoss == false)
        {
            Effect_Dead.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Both stats shrink by the same fraction. With a threat value of 0.2, 100 attack becomes 80
    /// and 500 max HP becomes 400. Repeated calls compound, and m_Hp itself is not lowered.
    /// </summary>
    public void Condition_StatusDown_Normal()
    {
        m_atk = m_atk - (m_atk * Value.ValueCalculation.Calculation_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[2].skill_level));

        m_MaxHp = m_MaxHp - (m_MaxHp * Value.ValueCalculation.Calculation_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[2].skill_level));

        m_HpBar.GetComponent<MonsterHpBar>().MaxValue = m_MaxHp;

        Effect_Curse.SetActive(true);
    }

    public void Condition_StatusDown_Boss()
    {
        m_atk = m_atk - (m_atk * Value.ValueCalculation.Calculation_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[2].skill_level));

        m_MaxHp = m_MaxHp - (m_MaxHp * Value.ValueCalculation.Calculation_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[2].skill_level));

        m_HpBar.GetComponent<MonsterHpBar_Boss>().MaxValue = m_MaxHp;

        Effect_Curse.SetActive(true);
    }

    /// <summary>
    /// A stun lasts 3 s. While is_condition is true, the attack loops skip the lunge and damage but
    /// keep rescheduling.
    /// </summary>
    public void Condition_Stun()
    {
        time_Condition_Stun = 3f;
        is_condition = true;

        Effect_Sturn.SetActive(true);
    }

    private void End_Condition_Stun()
    {
        Effect_Sturn.SetActive(false);
        is_condition = false;
    }
}

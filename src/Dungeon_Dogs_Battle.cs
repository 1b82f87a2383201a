/*
 * Runs one dog's automatic attack loop. TargetCheck picks a random live monster and arms a
 * countdown. When no monster is left, it ends the fight and tells DungeonManager to move to the
 * next wave, clear the dungeon or start the next raid round. Update counts atkDelay down each
 * frame and calls Battle_Daeng when it reaches zero. That method rolls for a critical, subtracts
 * damage, records the dog's running total in DungeonManager.Dps_List, plays sound, a color flash,
 * a hit effect and a pooled damage number, then re-arms the timer while the target lives. m_index
 * picks the sound, the effect and the Dps_List slot.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Dungeon_Dogs_Battle : MonoBehaviour
{

    /// <summary>
    /// Copied from Dungeon_Dogs_Status in Start; the values 0 to 3 select the attack sound, and
    /// only 0 has a hit effect.
    /// </summary>
    public int m_index;

    public string battleType; //배틀 타입 ("Normal" , "Boss")

    public GameObject targetMonster;

    [Header("DPS")]
    public GameObject dpsBar;

    public Text dps_text;

    /// <summary>
    /// Running damage total for this dog, mirrored into its Dps_List slot and shown in dps_text.
    /// </summary>
    public double TotalDmg;

    public double m_atk = 10;

    /// <summary>
    /// Seconds between attacks, not attacks per second: Battle_Start copies it into atkDelay, so
    /// 1.5 means one hit every 1.5 seconds.
    /// </summary>
    public double m_atkSpeed = 1.5f;

    /// <summary>
    /// 0 for a normal hit and 1 for a critical; it is set in Battle_Daeng and read later in the
    /// same call by the damage branches, the effects and the font pool choice.
    /// </summary>
    int m_Critical = 0;

    /// <summary>
    /// Update only counts down while this is true, and Battle_End clears it.
    /// </summary>
    bool isBattle = false;
    private float atkDelay;

    // Start is called before the first frame update
    void Start()
    {
        m_index = gameObject.GetComponent<Dungeon_Dogs_Status>().m_index;
        TotalDmg = 0;
        dps_text.text = "0";
    }

    // Update is called once per frame
    void Update()
    {
        if (isBattle == true)
        {
            atkDelay -= Time.deltaTime;

            if (atkDelay <= 0.0f)
            {
                Battle_Daeng();
            }
        }

    }

    public void Initialize_Dps()
    {
        // Appends rather than writing at m_index, so dogs must call this in index order for
        // Dps_List[m_index] in Battle_Daeng to be this dog's slot.
        DungeonManager.instance.Dps_List.Add(TotalDmg);
        dpsBar.GetComponent<Dungeon_Dps_Bar>().enabled = true;
        dpsBar.GetComponent<Dungeon_Dps_Bar>().MaxValue = 100;
    }

    public void UpdateToStatus()
    {
        // Pulls current stats from Dungeon_Dogs_Status; until this runs, the defaults above stay
        // in use (attack 10, 1.5 s delay).
        m_atk = gameObject.GetComponent<Dungeon_Dogs_Status>().m_atk;
        m_atkSpeed = gameObject.GetComponent<Dungeon_Dogs_Status>().m_atkSpeed;
    }

    public void TargetCheck()
    {
        isBattle = true;
        // The sandbag is the fallback target and stays set when no monster is picked.
        targetMonster = DungeonManager.instance.m_Sandback;

        //만약 몬스터 리스트에 몬스터가 있으면 타겟으로 지정 후 전투 시작
        if(Dungeon_MonsterManager.instance.m_curMonsters.Count != 0)
        {
            // Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can
            // come up.
            targetMonster = Dungeon_MonsterManager.instance.m_curMonsters[UnityEngine.Random.Range(0, Dungeon_MonsterManager.instance.m_curMonsters.Count)];

            Battle_Start();
        }

        //만약 몬스터 리스트에 몬스터가 없으면 다음 웨이브, 클리어 또는 다음 라운드로 넘어간다.
        else if(Dungeon_MonsterManager.instance.m_curMonsters.Count == 0)
        {
            switch(DungeonManager.instance.dungeon_Type)
            {
                case 0:
                    // In a normal dungeon, waves below 3 lead to WaveClear, and wave 3 or later
                    // leads to DungeonClear.
                    if (DungeonManager.instance.wave < 3)
                    {
                        Battle_End();
                        DungeonManager.instance.WaveClear();
                    }
                    else if (DungeonManager.instance.wave >= 3)
                    {
                        Battle_End();
                        DungeonManager.instance.DungeonClear();
                    }
                    break;
                case 1:
                    // Raid mode goes to the next round instead of clearing.
                    Battle_End();
                    DungeonManager.instance.ThiefCat_Next_Round();
                    break;
            }
        }
    }

    public void Battle_Start()
    {
        isBattle = true;
        // Arms the timer, so the first hit lands m_atkSpeed seconds later, not at once.
        atkDelay = (float)m_atkSpeed;
    }

    public void Battle_End()
    {
        isBattle = false;
        // A negative delay together with isBattle false means Update does nothing until
        // Battle_Start sets a fresh delay.
        atkDelay = -1;
        targetMonster = DungeonManager.instance.m_Sandback;
    }

    void Battle_Daeng()
    {
        //타겟이 null이 아니고 HP가 0이 넘어갈 때 -> 전투
        if (targetMonster != null && targetMonster.GetComponent<Dungeon_Monster_Status>().m_curHP > 0)
        {
            // Rebind resets the animator so the attack or critical trigger below starts from a
            // clean state; its speed follows the shared buff speed.
            this.GetComponent<Animator>().Rebind();                                             
            this.GetComponent<Animator>().speed = BuffSystem.instance.m_buffSpeed;

            // Range(0,100) gives 0 to 99, and only values below 10 crit, which is 10 of 100 rolls,
            // or 10%.
            int criticalRoll = UnityEngine.Random.Range(0, 100);
            double percent = 10;
            double Crit = 0.0f;
            if (criticalRoll >= percent) //노말공격
            {              
                this.GetComponent<Animator>().SetTrigger("Attack");
                m_Critical = 0;
            }
            else //크리티컬
            {
                this.GetComponent<Animator>().SetTrigger("Critical");
                m_Critical = 1;
                // A critical adds 1.5 times attack twice, so it deals 3 times m_atk: attack 10
                // deals 30.
                Crit = m_atk * 1.5f + (m_atk * 1.5f);
            }

            switch (m_index)
            {
                case 0:
                    MainSoundManager.instance._Effect_Char_Atk_Daeng_Sound();
                    break;
                case 1:
                    MainSoundManager.instance._Effect_Char_Atk_Beagle_Sound();
                    break;
                case 2:
                    MainSoundManager.instance._Effect_Char_Atk_French_Sound();
                    break;
                case 3:
                    MainSoundManager.instance._Effect_Char_Atk_Schnauzer_Sound();
                    break;
            }

            //피깎이
            if (m_Critical == 0)
            {
                targetMonster.GetComponent<Dungeon_Monster_Status>().m_curHP -= m_atk;
                TotalDmg += m_atk;
            }
            else if (m_Critical == 1)
            {
                targetMonster.GetComponent<Dungeon_Monster_Status>().m_curHP -= Crit;
                TotalDmg += Crit;
            }

            // Writes the total into this dog's slot before Max_DPS_Check compares the entries.
            DungeonManager.instance.Dps_List[m_index] = TotalDmg;

            DungeonManager.instance.Max_DPS_Check();
            //DPS 비교
            dps_text.text = Value.ValueChange.ConvertValue(TotalDmg.ToString("F0"));

            //맞으면 색 깜빡임
            Sequence Hit_Shake = DOTween.Sequence();
            // Flashes the target orange for 0.1 s, then back to white for 0.1 s.
            Hit_Shake.Append(targetMonster.GetComponent<SpriteRenderer>().DOColor(new Color(1, 0.55f, 0.2f), 0.1f)).
                Append(targetMonster.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1), 0.1f));

            if (targetMonster.GetComponent<Dungeon_Monster_Status>().m_curHP <= 0)
            {
                // Clamps HP at zero so an overkill leaves no negative value.
                targetMonster.GetComponent<Dungeon_Monster_Status>().m_curHP = 0;
            }

            switch (battleType)
            {
                case "Normal":
                    Active_Effect();
                    break;

                case "Boss":
                    Active_Effect_Boss();
                    break;
            }

            //데미지
            string Damagetype = "Normal";
            if (m_Critical == 0)
            {
                DamageFont(m_atk, Damagetype);
            }
            else if (m_Critical == 1)
            {
                DamageFont(Crit, Damagetype);
            }

            //만약 몬스터가 한마리라도 죽으면 
            if (targetMonster.GetComponent<Dungeon_Monster_Status>().m_curHP <= 0)
            {
                // On a kill the timer is not re-armed; atkDelay stays expired, and the HP guard at
                // the top of this method stops further hits on this target.
                targetMonster.GetComponent<Dungeon_Monster_Status>().Monster_Dead();
            }
            //HP가 남을 경우 다시 실행
            else if (targetMonster != DungeonManager.instance.m_Sandback && targetMonster.GetComponent<Dungeon_Monster_Status>().m_curHP > 0)
            {

                // Re-arms only against a real monster with HP left; hits on the sandbag do not
                // restart the countdown here.
                Battle_Start();
            }
        }
    }

    /// <summary>
    /// battleType chooses between Init_Font and Init_Font_Boss, and type chooses the pool, with
    /// m_Critical picking the normal or critical font; Battle_Daeng always passes "Normal" for
    /// type.
    /// </summary>
    void DamageFont(double damage, string type) //damage : 데미지, type : 데미지 떴을 때 Normal, Skill
    {
        switch (battleType)
        {
            case "Normal":
                GameObject dogAttack = null;
                switch (type)
                {
                    case "Normal":
                        if (m_Critical == 0)
                        {
                            dogAttack = Pooling_DamageFont.instance.GetPooled_DamageFont();                                                       
                        }
                        else if (m_Critical == 1)
                        {
                            dogAttack = Pooling_DamageFont.instance.GetPooled_DamageFont_Critical();                           
                        }
                        break;

                    case "Skill":
                        dogAttack = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();                      
                        break;
                }
                dogAttack.SetActive(true);
                dogAttack.GetComponent<MainDamageFont>().Init_Font(damage, targetMonster.transform.position);
                break;

            case "Boss":
                GameObject dogAttack_Boss = null;
                switch (type)
                {
                    case "Normal":
                        if (m_Critical == 0)
                        {
                            dogAttack_Boss = Pooling_DamageFont.instance.GetPooled_DamageFont();                            
                        }
                        else if (m_Critical == 1)
                        {
                            dogAttack_Boss = Pooling_DamageFont.instance.GetPooled_DamageFont_Critical();                           
                        }
                        break;

                    case "Skill":
                        dogAttack_Boss = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();                    
                        break;
                }
                dogAttack_Boss.SetActive(true);
                dogAttack_Boss.GetComponent<MainDamageFont>().Init_Font_Boss(damage, targetMonster.transform.position);
                break;
        }
    }

    /// <summary>
    /// Only m_index 0 has effects; for other dogs, effect stays null and nothing is shown. Normal
    /// hits use scale 35 and criticals use 60, placed 0.75 above the target.
    /// </summary>
    void Active_Effect() //공격시 발생되는 이펙트
    {
        GameObject effect = null;
        Vector2 effectSize = Vector2.zero;

        switch(m_index)
        {
            //대머리
            case 0:
                switch (m_Critical)
                {
                    //데미지
                    case 0:
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Attack();
                        effectSize = new Vector2(35, 35);
                        break;

                        //크리티컬
                    case 1:
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Critical();
                        effectSize = new Vector2(60, 60);
                        break;
                }
                break;
        }

        Vector2 pos = targetMonster.transform.position;

        if (effect != null)
        {
            effect.GetComponent<SpriteRenderer>().sortingOrder = 3;
            effect.transform.position = new Vector2(pos.x, pos.y + 0.75f); //이펙트가 뜰 위치
            effect.transform.localScale = effectSize;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the same pooled effects as Active_Effect, but always at scale 75 and 1.5 above the
    /// target.
    /// </summary>
    void Active_Effect_Boss() //공격시 발생되는 이펙트 (보스전 스킬 적용용)
    {
        GameObject effect = null;

        switch (m_index)
        {
            //대머리
            case 0:
                switch (m_Critical)
                {
                    //데미지
                    case 0:
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Attack();
                        break;

                    //크리티컬
                    case 1:
                        effect = Pooling_Effect.instance.GetPooled_Effect_Daeng_Critical();
                        break;
                }
                break;
        }

        Vector2 pos = targetMonster.transform.position;

        if (effect != null)
        {
            effect.GetComponent<SpriteRenderer>().sortingOrder = 3;
            effect.transform.position = new Vector2(pos.x, pos.y + 1.5f); //이펙트가 뜰 위치
            effect.transform.localScale = new Vector2(75, 75);
            effect.SetActive(true);
        }
    }
}

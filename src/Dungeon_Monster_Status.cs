/*
 * Runs one dungeon monster from spawn to death. Initialize_Monster works out its attack and health
 * from the dungeon type, tower stage and wave, minus reductions from treasure and costume levels.
 * It also adds the health to the shared total in Dungeon_MonsterManager and tweens the monster
 * into a battle slot. After TargetCheck picks a dog, Update counts atkDelay down each frame and
 * calls Dungeon_Monster_Battle, which lunges, takes m_atk from the dog's curHp and rearms the
 * timer. Status_Down and Status_Sturn are timed debuffs that Update lifts when they run out, and
 * Monster_Dead clears all state, retargets dogs and fades the monster out for reuse.
 */
using System.Collections.Generic;
using DG;
using DG.Tweening;
using UnityEngine;
using Value;

public class Dungeon_Monster_Status : MonoBehaviour
{
    /// <summary>
    /// Slot number. In the tower dungeon it chooses the battle position and the length of the entry
    /// jump. Slot 3 deactivates itself before wave 2 and slot 4 before wave 3.
    /// </summary>
    public int m_index;

    public double m_atk = 10;
    /// <summary>
    /// Seconds left until the next attack. Update counts it down only while isBattle is true and
    /// the monster is not stunned, and attacks once it reaches 0 or less.
    /// </summary>
    public float atkDelay;
    /// <summary>
    /// Seconds between attacks. Battle_Ready copies it into atkDelay, and Initialize_Monster rolls
    /// a new value for tower monsters.
    /// </summary>
    public double m_atkSpeed = 1.5f;

    public double m_maxHP;
    public double m_curHP;

    public GameObject Effect_Dead;

    /// <summary>
    /// Attack value saved by Status_Down so that Status_Down_Release can restore it.
    /// </summary>
    private double base_atk;

    private bool isStatusDown;
    private float statusdown_Time;

    [Header("Effect")]
    public GameObject sturn_effect;
    private bool isSturn;
    private float sturn_Time;

    public GameObject curse_effect;

    /// <summary>
    /// World position read at the start of positioning in Initialize_Monster; DeadEffect_End moves
    /// the monster back to it.
    /// </summary>
    private Vector2 startPos;
    /// <summary>
    /// Where the entry movement ends. Every attack lunge moves along x relative to this point and
    /// finishes back on battlePos.x.
    /// </summary>
    private Vector2 battlePos;

    [Header("Battle")]
    public GameObject targetDog;
    public GameObject targetArrow;
    public bool isBattle;

    public GameObject Hp_bar;

    [Header("BossEffect")]
    public GameObject Encount_Effect;

    /// <summary>
    /// Values kept from the last Initialize_Monster call: each base stat and the amounts taken off
    /// it for treasure and costume levels.
    /// </summary>
    private double standard_atk;
    private double treasure_decrease_atk;
    private double costume_schnauzer_decrease_atk;
    private double standard_hp;
    private double treasure_decrease_hp;
    private double costume_french_ranger_decrease_hp;

    private void Start()
    {
    }

    void Update()
    {
        // A stun freezes the attack countdown instead of resetting it, so the delay left over
        // resumes after Status_Sturn_Release.
        if (isBattle == true && isSturn == false)
        {
            atkDelay -= Time.deltaTime;
            
            if (atkDelay <= 0)
            {
                Dungeon_Monster_Battle();
            }
        }

        // The debuff and stun timers do not depend on isBattle, so they still run out after
        // Battle_End.
        if (isStatusDown == true)
        {
            statusdown_Time -= Time.deltaTime;

            if (statusdown_Time <= 0)
            {
                Status_Down_Release();
            }
        }

        if(isSturn == true)
        {
            sturn_Time -= Time.deltaTime;

            if(sturn_Time <= 0)
            {
                Status_Sturn_Release();
            }
        }
    }

    /// <summary>
    /// Unity calls this when the object's collider is clicked; it only hands off to TargetLocked.
    /// </summary>
    public void OnMouseDown()
    {
        Debug.Log("Target Locked");

        TargetLocked();
    }

    public void Initialize_Monster()
    {
        m_atk = 0;
        standard_atk = 0;
        treasure_decrease_atk = 0;
        costume_schnauzer_decrease_atk = 0;

        // Both branches compute a stat as the base minus the base times each reduction fraction.
        // For example, if the stage formula gives 100 and the treasure and costume formulas return
        // 0.1 and 0.05, m_atk = 100 - 10 - 5 = 85. Tower monsters also get a random animator
        // controller from the manager's monster_Anims.
        switch (DungeonManager.instance.dungeon_Type)
        {
            //타워
            case 0:

                //타워몬스터 애니메이션 파라미터
                GetComponent<Animator>().runtimeAnimatorController = Dungeon_MonsterManager.instance.monster_Anims[Random.Range(0, Dungeon_MonsterManager.instance.monster_Anims.Length)];

                //타워몬스터 공격력 및 체력 초기화
                standard_atk = ValueCalculation.Calculation_Dungeon_Tower_MonsterStat_Atk(DungeonManager.instance.tower_stage);

                //치즈 상자를 통한 몬스터 공격력 감소 스탯
                treasure_decrease_atk = standard_atk * (ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(TreasureDataJson.instance.treasureList[7].treasure_lv));

                //레인저 의상을 통한 몬스터 공격력 감소 스탯
                costume_schnauzer_decrease_atk = standard_atk * (ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(CostumeDataJson.instance.Costume_04_Schnauzer_List[10].costume_level));

                //몬스터 공격력 계산
                m_atk = standard_atk - treasure_decrease_atk - costume_schnauzer_decrease_atk;
                //===========================================================================================================

                //몬스터 체력 초기화
                standard_hp = ValueCalculation.Calculation_Dungeon_Tower_MonsterStat_Hp(DungeonManager.instance.tower_stage);

                //초콜릿 그린 상자를 통한 몬스터 체력 감소 스탯
                treasure_decrease_hp = standard_hp * ValueCalculation.Calculation_Treasure_Material_09_Decrease_Monster_Hp(TreasureDataJson.instance.treasureList[8].treasure_lv);

                //프랜치버전 레인저 의상을 통한 몬스터 체력 감소 스탯
                costume_french_ranger_decrease_hp = standard_hp * ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(CostumeDataJson.instance.Costume_03_French_List[10].costume_level);

                //몬스터 체력 계산
                m_maxHP = standard_hp - treasure_decrease_hp - costume_french_ranger_decrease_hp;
                //===========================================================================================================

                //몬스터 공격주기 초기화
                m_atkSpeed = Random.Range(1, 3.1f);
                // m_atkSpeed uses the float overload of Random.Range, so it falls between 1 and
                // 3.1 seconds. atkDelay starts at 0, but TargetCheck rearms it through
                // Battle_Ready before the first attack can fire.
                atkDelay = 0;

                //웨이브별 몬스터 세기 조절
                switch (DungeonManager.instance.wave)
                {
                    //1웨이브
                    case 1:

                        //1웨이브 몬스터들 세기 조정
                        m_atk *= 0.8;
                        // Wave 1 cuts both stats to 80%, so the 85 attack from the example becomes
                        // 68. Wave 2 leaves them unchanged.
                        m_maxHP *= 0.8;

                        break;

                    //2웨이브
                    case 2:

                        //2웨이브 몬스터들 세기 조정
                        m_atk *= 1f;
                        m_maxHP *= 1f;

                        break;

                    //3웨이브 => 3웨이브에는 엘리트 몬스터 한마리와 보스몬스터가 등장하는데
                    case 3:

                        //엘리트 몬스터라면
                        if (DungeonManager.instance.isBoss == false)
                        {
                            // A wave 3 that is not a boss stage makes the normal monsters 20%
                            // stronger.
                            m_atk *= 1.2f;
                            m_maxHP *= 1.2f;
                        }
                        //보스 몬스터라면
                        else if (DungeonManager.instance.isBoss == true)
                        {
                            // The manager sets isBoss in wave 3 when tower_stage is a multiple of
                            // 5. The boss gets double attack and six times health, so 85 and 1000
                            // become 170 and 6000.
                            m_atk *= 2f;
                            m_maxHP *= 6f;
                        }
                    
                    break;
                }

                //변경된 최대체력(+값 값 적용) 을 현재체력으로 초기화
                m_curHP = m_maxHP;

                //일반몬스터(엘리트 몬스터 X) 체력 초기화
                if (DungeonManager.instance.isBoss == false)
                {
                    // Each normal monster adds its health to the manager's monster_Hp, the total
                    // behind the shared HP bar; WaveClear and BattleStop reset it to 0. Inactive
                    // objects are not counted.
                    if (this.gameObject.activeInHierarchy == true)
                    {
                        Dungeon_MonsterManager.instance.monster_Hp += m_maxHP;
                    }
                }
                //보스 몬스터 체력 초기화
                else if(DungeonManager.instance.isBoss == true)
                {
                    // The boss is the only monster spawned in its wave, so it replaces the total
                    // instead of adding to it.
                    Dungeon_MonsterManager.instance.monster_Hp = m_maxHP;
                }

                break;
        
            //도둑고양이
            case 1:

                //몬스터 공격력 초기화
                standard_atk = ValueCalculation.Calculation_Dungeon_ThiefCat_MonsterStat_Atk(DungeonManager.instance.tower_stage);

                //초콜릿 골드 상자를 통한 몬스터 공격력 감소 스탯
                treasure_decrease_atk= standard_atk * ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(TreasureDataJson.instance.treasureList[7].treasure_lv);

                //레인저 의상을 통한 몬스터 공격력 감소 스탯
                costume_schnauzer_decrease_atk = standard_atk * ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(CostumeDataJson.instance.Costume_04_Schnauzer_List[10].costume_level);

                //몬스터 공격력 계산
                m_atk = standard_atk - treasure_decrease_atk - costume_schnauzer_decrease_atk;
                //===========================================================================================================

                //몬스터 체력 초기화
                standard_hp = ValueCalculation.Calculation_Dungeon_ThiefCat_MonsterStat_Hp(DungeonManager.instance.tower_stage);

                //초콜릿 그린 상자를 통한 몬스터 체력 감소 스탯
                treasure_decrease_hp= standard_hp * ValueCalculation.Calculation_Treasure_Material_09_Decrease_Monster_Hp(TreasureDataJson.instance.treasureList[8].treasure_lv);

                //프랜치버전 레인저 의상을 통한 몬스터 체력 감소 스탯
                costume_french_ranger_decrease_hp = standard_hp * ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(CostumeDataJson.instance.Costume_03_French_List[10].costume_level);

                //몬스터 체력 계산
                m_maxHP = standard_hp - treasure_decrease_hp - costume_french_ranger_decrease_hp;
                // The second dungeon type has no wave scaling, and it sets the manager's total
                // straight from this one monster.
                m_curHP = m_maxHP;

                //도둑고양이는 하나의 몬스터만 세팅이 됨.
                Dungeon_MonsterManager.instance.monster_Hp = m_maxHP;

                break;
        }

        //모든 몬스터 자신의 원위치 파악
        startPos = this.transform.position;
        // Tower normal monsters jump into their slots and show their own HP bar when they land.
        // Bosses and the second dungeon type drop into place and trigger the encounter effect
        // instead.
        switch (DungeonManager.instance.dungeon_Type)
        {
            case 0:

                if (DungeonManager.instance.isBoss == false)
                {
                    // In wave 3, slots 0 to 2 take the opposite x from earlier waves: slot 0 moves
                    // to 1.95 instead of 1, and slots 1 and 2 move to 1 instead of 1.95.
                    switch (m_index)
                    {
                        case 0:

                            if (DungeonManager.instance.wave != 3)
                            {
                                // Jump lengths rise by 0.2 seconds per slot (0.5, 0.7, 0.9, 1.1,
                                // 1.3), so the monsters land one after another. Each completion
                                // callback turns on that monster's HP bar.
                                this.transform.DOLocalJump(new Vector2(1f, 1.4f), 1, 1, 0.5f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                battlePos = new Vector2(1f, 1.4f);
                            }
                            else if (DungeonManager.instance.wave == 3)
                            {
                                this.transform.DOLocalJump(new Vector2(1.95f, 1.4f), 1, 1, 0.5f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                battlePos = new Vector2(1.95f, 1.4f);
                            }

                            break;
                        case 1:

                            if (DungeonManager.instance.wave != 3)
                            {
                                this.transform.DOLocalJump(new Vector2(1.95f, 0.5f), 1, 1, 0.7f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                battlePos = new Vector2(1.95f, 0.5f);
                            }
                            else if (DungeonManager.instance.wave == 3)
                            {
                                this.transform.DOLocalJump(new Vector2(1f, 0.5f), 1, 1, 0.7f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                battlePos = new Vector2(1f, 0.5f);
                            }

                            break;
                        case 2:

                            if (DungeonManager.instance.wave != 3)
                            {
                                this.transform.DOLocalJump(new Vector2(1.95f, 2.2f), 1, 1, 0.9f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                battlePos = new Vector2(1.95f, 2.2f);
                            }
                            else if (DungeonManager.instance.wave == 3)
                            {
                                this.transform.DOLocalJump(new Vector2(1f, 2.2f), 1, 1, 0.9f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                battlePos = new Vector2(1f, 2.2f);
                            }

                            break;
                        case 3:
                            // Slot 3 joins from wave 2 on and moves to a different y in wave 3.
                            if (DungeonManager.instance.wave >= 2)
                            {
                                if (DungeonManager.instance.wave != 3)
                                {
                                    this.transform.DOLocalJump(new Vector2(2.9f, 1.4f), 1, 1, 1.1f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                    battlePos = new Vector2(2.9f, 1.4f);
                                }
                                else if (DungeonManager.instance.wave == 3)
                                {
                                    this.transform.DOLocalJump(new Vector2(2.9f, 0.5f), 1, 1, 1.1f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                    battlePos = new Vector2(2.9f, 0.5f);
                                }
                            }
                            else
                            {
                                this.gameObject.SetActive(false);
                            }
                            break;
                        case 4:
                            // Slot 4 joins only from wave 3 on.
                            if (DungeonManager.instance.wave >= 3) 
                            {
                                this.transform.DOLocalJump(new Vector2(2.9f, 2.2f), 1, 1, 1.3f).SetEase(Ease.Linear).OnComplete(Initialize_Hpbar);
                                battlePos = new Vector2(2.9f, 2.2f);
                            }
                            else
                            {
                                this.gameObject.SetActive(false);
                            }
                            break;
                    }
                }
                else
                {
                    if (DungeonManager.instance.isBoss == true)
                    {
                        // The boss is placed by world position well above its slot, then slides
                        // down to y 0.7 in 0.5 seconds; battlePos matches where it lands.
                        this.transform.position = new Vector2(2.3f, 6.5f);
                        this.transform.DOMoveY(0.7f, 0.5f).SetEase(Ease.Linear).OnComplete(Boss_Encount_Effect);
                        battlePos = new Vector2(2.3f, 0.7f);
                    }
                }

                break;
            case 1:
                // Same drop-in as the tower boss, since this dungeon type always spawns a single
                // monster.
                this.transform.position = new Vector2(2.3f, 6.5f);
                this.transform.DOMoveY(0.7f, 0.5f).SetEase(Ease.Linear).OnComplete(Boss_Encount_Effect);
                battlePos = new Vector2(2.3f, 0.7f);
                break;
        }
    }

    //타워던전 보스 도착 후 보스 이펙트 실행
    private void Boss_Encount_Effect()
    {
        // Runs only as the completion callback of the drop tween, so the effect and sound start
        // when the monster lands.
        Encount_Effect.SetActive(true);
        MainSoundManager.instance._Effect_Dungeon_Boss_Monster_Encount_Sound();
    }

    //몬스터의 Hpbar 초기화
    private void Initialize_Hpbar()
    {
        // Runs only as the completion callback of the entry jump. It sets the bar's maximum to the
        // final, wave-scaled m_maxHP.
        Hp_bar.SetActive(true);
        Hp_bar.GetComponent<Dungeon_Monster_Individual_HpBar>().enabled = true;
        Hp_bar.GetComponent<Dungeon_Monster_Individual_HpBar>().MaxValue = m_maxHP;
    }

    //공격할 대상 지정
    public void TargetLocked()
    {
        //몬스터가 전투중일 때 
        if (isBattle == true)
        {
            //살아있는 모든 반려견의 타겟을 이 몬스터로 지정하고
            for (int i = 0; i < Dungeon_Dogs.instance.dogs.Count; i++)
            {
                // Only dogs that are not dead are pointed at this monster; dead dogs keep their
                // old target.
                if (Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Status>().isDead == false)
                {
                    Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().targetMonster = this.gameObject;
                }
            }

            //모든 몬스터의 타겟 화살표를 숨김
            for (int j = 0; j < Dungeon_MonsterManager.instance.m_Monsters.Count; j++)
            {
                // Every spawnable normal monster's arrow is hidden before this one's is shown, so
                // only this monster's arrow stays visible among them.
                Dungeon_MonsterManager.instance.m_Monsters[j].GetComponent<Dungeon_Monster_Status>().targetArrow.SetActive(false);
            }

            //선택된 몬스터의 타겟 화살표 표출
            targetArrow.SetActive(true);
        }
    }

    /// <summary>
    /// The manager's Battle calls this for each current monster. The target falls back to the
    /// sandback object and is replaced by a random living dog; Random.Range with ints never returns
    /// the count itself.
    /// </summary>
    public void TargetCheck()
    {
        //전투 시작
        isBattle = true;
        
        //타겟 강아지를 샌드백으로 초기화
        targetDog = DungeonManager.instance.m_Sandback;

        //살아있는 강아지가 한명이라도 있을경우
        if (Dungeon_Dogs.instance.curDogs.Count != 0)
        {
            //살아있는 강아지 명단에 있는 강아지들 중 아무나 하나 타겟으로 지정
            targetDog = Dungeon_Dogs.instance.curDogs[Random.Range(0, Dungeon_Dogs.instance.curDogs.Count)];
            // The first attack is armed a full m_atkSpeed after battle starts.
            Battle_Ready();
        }
        else if(Dungeon_Dogs.instance.curDogs.Count == 0 && DungeonManager.instance.dungeon_Type == 0)
        {
            //전투 해제
            isBattle = false;
            // In the tower dungeon, having no living dog fails the dungeon. Other dungeon types
            // just stop the battle.
            DungeonManager.instance.DungeonFailed();
        }
        //모든 강아지가 죽었을 경우
        else if (Dungeon_Dogs.instance.curDogs.Count == 0)
        {
            //전투해제
            isBattle = false;
        }
    }

    //전투준비
    private void Battle_Ready()
    {
        //전투 시작
        isBattle = true;

        //공격준비
        atkDelay = (float)m_atkSpeed;
    }

    //전투 종료
    public void Battle_End()
    {
        //전투 해제
        isBattle = false;

        //공격딜레이 시간 초기화
        atkDelay = -1f;
    }

    //몬스터 침공
    private void Dungeon_Monster_Battle()
    {
        // Stops any tween still running on the transform, such as the entry jump or an earlier
        // lunge, so two tweens never move it at once.
        transform.DOKill();

        // The animator stays off during the lunge, and IdleAnim turns it back on when the sequence
        // ends.
        GetComponent<Animator>().enabled = false;

        Vector2 target = targetDog.transform.position;

        //타겟을 향해 전진

        //1. 전방으로 한칸밀고
        //2. 밀었던칸보다 1칸 뒤로 가고
        //3. 사전에 지정한 원위치로 돌아옴.
        Sequence mySequence = DOTween.Sequence();

        // The lunge moves to battlePos.x in 0.2 seconds, jumps back 0.35 with an elastic ease in
        // 0.2 seconds, then returns in 0.2 seconds, 0.6 seconds in all.
        mySequence.Append(transform.DOMoveX(battlePos.x, 0.2f).SetEase(Ease.Linear)).Append(transform.DOMoveX(battlePos.x - 0.35f, 0.2f).SetEase(Ease.OutElastic)).Append(transform.DOMoveX(battlePos.x, 0.2f).SetEase(Ease.Linear)).OnComplete(IdleAnim);

        //타겟 강아지의 체력 컨트롤
        targetDog.GetComponent<Dungeon_Dogs_Status>().curHp -= m_atk;

        //타겟 강아지가 살아있다면 다음 공격 준비
        if(targetDog.GetComponent<Dungeon_Dogs_Status>().curHp > 0)
        {        
            // Damage lands as soon as the lunge starts, not when it ends. The timer is rearmed
            // only if the target survives.
            Battle_Ready();
        }
        //타겟 강아지가 죽었다면 강아지 죽음
        else if (targetDog.GetComponent<Dungeon_Dogs_Status>().curHp <= 0)
        {
            // Health is clamped to 0 before Dead_Dogs runs, so it never stays negative.
            targetDog.GetComponent<Dungeon_Dogs_Status>().curHp = 0;
            targetDog.GetComponent<Dungeon_Dogs_Status>().Dead_Dogs();
        }
    }

    //공격 후 아이들 애니메이션 실행
    private void IdleAnim()
    {
        GetComponent<Animator>().enabled = true;
        // Rebind puts the animator back in its default state so the idle animation starts over.
        GetComponent<Animator>().Rebind();
    }

    public void Status_Down()
    {
        isStatusDown = true;
        // The debuff lasts 10 seconds. If the skill formula returns 0.3, an attack of 68 drops to
        // 47.6 until release.
        statusdown_Time = 10;
        base_atk = m_atk;
        m_atk = m_atk - m_atk * (ValueCalculation.Calculation_Dungeon_Skill_French_Active_Threat(CharSkillDataJson.instance.m_ActiveList[2].skill_level));
        curse_effect.SetActive(true);
    }

    private void Status_Down_Release()
    {
        isStatusDown = false;
        curse_effect.SetActive(false);
        m_atk = base_atk;
    }

    public void Status_Sturn()
    {
        isSturn = true;
        // The stun lasts as many seconds as the skill level's formula gives; attack stays
        // unchanged.
        sturn_Time = (float)ValueCalculation.Calculation_Dungeon_Skill_Schnauzer_Active_Sturn(CharSkillDataJson.instance.m_ActiveList[3].skill_level);
        sturn_effect.SetActive(true);
    }

    private void Status_Sturn_Release()
    {
        // Clearing the flag lets Update resume the attack countdown on the next frame.
        isSturn = false;
        sturn_effect.SetActive(false);
    }

    //몬스터 사망
    public void Monster_Dead()
    {
        // Stops tweens and clears stun, debuff and battle flags so Update does nothing more for
        // this monster. The debuffed m_atk is not restored, but Initialize_Monster recomputes it
        // on the next spawn.
        transform.DOKill();
        isSturn = false;
        sturn_effect.SetActive(false);
        isBattle = false;
        isStatusDown = false;
        curse_effect.SetActive(false);
        
        //해당 몬스터 타겟지정 화살표가 있다면 비활성화
        if(targetArrow != null)
        {
            targetArrow.SetActive(false);
        }

        //해당 몬스터 hp바가 있다면 hp바 비활성화
        if (Hp_bar != null)
        {
            Hp_bar.SetActive(false);
            Hp_bar.GetComponent<Dungeon_Monster_Individual_HpBar>().enabled = false;
        }

        //현재 등장해있는 몬스터 리스트에서 해당 몬스터를 제거
        Dungeon_MonsterManager.instance.m_curMonsters.Remove(this.gameObject);

        //모든 강아지의 타깃 몬스터가 죽은 해당 몬스터와 같을 경우 강아지의 타겟 재설정
        for (int i = 0; i < Dungeon_Dogs.instance.dogs.Count; i++)
        {
            //모든 강아지의 타깃 몬스터가 죽은 해당 몬스터와 같을 경우
            if (Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().targetMonster == this.gameObject)
            {
                //강아지 전투 종료 후 타겟 선정 함수 실행
                Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().Battle_End();
                // Battle_End runs before TargetCheck, so each dog that was aiming at this monster
                // picks a new target only after its battle state is reset.
                Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().TargetCheck();
            }    
        }

        // The sprite fades out over 0.8 seconds, and DeadEffect_End runs when the fade ends.
        GetComponent<SpriteRenderer>().DOFade(0f, 0.8f).OnComplete(DeadEffect_End);
        // Rebind comes before SetActive so the death animation starts from its first frame.
        Effect_Dead.GetComponent<Animator>().Rebind();
        Effect_Dead.SetActive(true);
    }

    //몬스터 죽을 때 이펙트 재생 후 초기화
    private void DeadEffect_End()
    {
        // Zero-length tweens snap the position back to startPos and the alpha back to 1, so the
        // object is ready for the next Initialize_Monster.
        this.gameObject.transform.DOLocalMove(startPos, 0);
        this.GetComponent<SpriteRenderer>().DOFade(1f, 0f);

        Effect_Dead.SetActive(false);

        // The object is deactivated last, after position, alpha and the death effect are reset.
        this.gameObject.SetActive(false);
    }
}

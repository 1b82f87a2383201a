/*
 * Handles a tap button that, depending on m_Type, attacks the current enemy, heals the dogs' hp
 * pool or drops gold. _ClickerTap is the entry point. It throttles taps, reports quest progress
 * and fills the tap gauge. TypeCheck then runs the action for the current type and TapEffect plays
 * the button feedback. The gauge state (Tap_Count, Tap_Max, Tap_Bar) is shared by all three
 * actions: a full gauge makes the next action five times as strong, and that action empties the
 * gauge.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class MainClickerSystem : MonoBehaviour
{
    public static MainClickerSystem instance;
    public int m_Type;

    public Transform Tap_Panel;
    public GameObject[] Tap_Skill_Icon;
    public GameObject Tap_Effect;

    public Transform[] dogsPos;
    [HeaderAttribute("Tap_Gauge")]
    public Image Tap_Bar;
    /// <summary>
    /// Gauge fill from 0 to 1, shown directly as Tap_Bar.fillAmount.
    /// </summary>
    public float Tap_Count;
    public Image Tap_Icon;
    public Sprite[] Tap_Icon_Sprite;
    /// <summary>
    /// Set when the gauge fills; the next attack, heal or gold action uses a 5x amount and then
    /// clears it together with Tap_Count.
    /// </summary>
    public bool Tap_Max;

    [HeaderAttribute("Gold UI")]
    public GameObject gold_Base;
    public GameObject gold_Icon;

    /// <summary>
    /// False during the short cooldown after each handled tap; Update turns it back on.
    /// </summary>
    bool m_isAble;
    float m_delay;

    float m_speedTime;
    

    private void Awake()
    {
        #region Singleton
        // Only the first instance is kept; any later one destroys its own GameObject.
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != null)
        {
            Destroy(this.gameObject);
        }
        #endregion
    }

    private void Start()
    {
        m_isAble = true;
    }

    private void Update()
    {
        // Re-enables tapping once 0.05 seconds of frame time have added up after a tap, limiting
        // handled taps to about twenty per second.
        if(!m_isAble)
        {
            m_delay += Time.deltaTime;
            if(m_delay >= 0.05f)
            {
                m_delay = 0f;
                m_isAble = true;
            }
        }
    }

    public void _ClickerTap()
    {
        // Taps during the cooldown or while the phase is Dead are ignored completely, including
        // quest counting.
        if(m_isAble && DaengDaengScript.instance.m_Phase != DaengPhase.Dead)
        {
            UI_Popup_Quest.instance.Quest_Check("TapUse", 1);
            if (UI_RepeatQueset.instance.request == 6 || UI_RepeatQueset.instance.request == 7)
            { 
                UI_RepeatQueset.instance.Count_Repeat_Quest(1); 
            }
            // In attack mode the gauge only fills during battle, while heal and gold modes fill it
            // in any phase; an attack tap outside battle still runs its action.
            if (m_Type == (int)MyEnum.ClickerType.Attack && DaengDaengScript.instance.m_Phase == DaengPhase.Battle)
            {
                Tap_Count += 0.1f;
                // From 0, each tap adds 0.1, so the gauge reaches 1 after about ten taps, and the
                // next tap sets Tap_Max and clamps back to 1. Because this happens before
                // TypeCheck, that same tap already gets the 5x effect.
                if (Tap_Count >= 1.1f)
                {
                    Tap_Max = true;
                    Tap_Count = 1f;
                }

                Tap_Bar.fillAmount = Tap_Count;
            }
            else if (m_Type != (int)MyEnum.ClickerType.Attack)
            {
                Tap_Count += 0.1f;
                if (Tap_Count >= 1.1f)
                {
                    Tap_Max = true;
                    Tap_Count = 1f;

                }

                Tap_Bar.fillAmount = Tap_Count;
            }

            TypeCheck();
            TapEffect();
        }
    }

    /// <summary>
    /// Runs the action for m_Type, then starts the cooldown; an m_Type outside the three cases runs
    /// nothing but still starts the cooldown.
    /// </summary>
    void TypeCheck()
    {
        switch(m_Type)
        {
            case (int)MyEnum.ClickerType.Attack:
            Clicker_Attack();
            break;

            case (int)MyEnum.ClickerType.Heal:
            Clicker_Heal();
            break;

            case (int)MyEnum.ClickerType.Gold:
            Clicker_Gold();
            break;               
        }

        m_isAble = false;
    }

    void TapEffect()
    {
        Tap_Effect.SetActive(true);
        // Rebind resets the animator so the tap animation restarts from its first frame on every
        // tap.
        Tap_Effect.GetComponent<Animator>().Rebind();
        Vector2 pos = new Vector2();
        switch(m_Type)
        {
            case (int)MyEnum.ClickerType.Attack:
            pos = new Vector2(-1.5f, -373f);
            break;

            case (int)MyEnum.ClickerType.Heal:
            pos = new Vector2(-140f, -373f);
            break;

            case (int)MyEnum.ClickerType.Gold:
            pos = new Vector2(140f, -373f);
            break;  
        }
        // Places the effect over the button for the current type; an unknown type leaves it at the
        // local origin.
        Tap_Effect.transform.localPosition = pos;
        // Tap_Skill_Icon is indexed by m_Type, so it needs an entry for each type value; killing
        // earlier tweens keeps rapid taps from stacking the 0.85-to-1 pulse.
        Tap_Skill_Icon[m_Type].transform.DOKill();
        Sequence s = DOTween.Sequence();
        s.Append(Tap_Skill_Icon[m_Type].transform.DOScale(0.85f, 0.1f))
        .Append(Tap_Skill_Icon[m_Type].transform.DOScale(1f, 0.1f));
    }

    /// <summary>
    /// With monsters on the map outside battle, a tap only sets isMove and calls MovingCheck when
    /// the dogs are not already moving. In battle it hits the current monster, and with no monsters
    /// left it hits the boss. If the target is already at 0 hp nothing happens, and Tap_Max stays
    /// set for a later tap.
    /// </summary>
    public void Clicker_Attack()
    {
        if(MapMonsterManager.instance.curMonsterList.Count != 0
         && DaengDaengScript.instance.m_Phase != DaengPhase.Battle)
        {
            if(DaengDaengScript.instance.isMoving == false)
            {
                DaengDaengScript.instance.isMove = true;
                DaengDaengScript.instance.MovingCheck();
            }
        }
        
        else if(MapMonsterManager.instance.curMonsterList.Count != 0
         && DaengDaengScript.instance.m_Phase == DaengPhase.Battle)
        {
            GameObject target = DaengDaengScript.instance.m_DaengDaeng.GetComponent<Daeng_Battle>().curMonster;
            
            if(target.GetComponent<MonsterStatus>().m_Hp > 0)
            {
                // Damage is tap attack plus a share of it from entry 1 of
                // m_Passive_Schnauzer_List, times the attack buff. With a tap attack of 100, a
                // passive factor of 0.2 and a buff of 1.5, the hit is (100 + 20) * 1.5 = 180, or
                // 900 on a full gauge.
                double _tap_Atk = Value.ValueCalculation.Calculation_Tap_Skill_Atk();
                double _Atk_pumishment = _tap_Atk * Value.ValueCalculation.Calculation_Skill_Schnauzer_Passive_02_Funishment(CharSkillDataJson.instance.m_Passive_Schnauzer_List[1].skill_level);
                double _total_Atk = (_tap_Atk + _Atk_pumishment) * BuffSystem.instance.m_buffAtk;
                GameObject damageFont = null;
                
                damageFont = Pooling_DamageFont.instance.GetPooled_DamageFont_TapAtk();
                damageFont.SetActive(true);

                if(Tap_Max == false)
                {
                    target.GetComponent<MonsterStatus>().m_Hp -= _total_Atk;
                    damageFont.GetComponent<MainDamageFont>().Init_Font(_total_Atk, target.transform.position);
                }
                else if(Tap_Max == true)
                {
                    target.GetComponent<MonsterStatus>().m_Hp -= _total_Atk * 5f;
                    damageFont.GetComponent<MainDamageFont>().Init_Font(_total_Atk * 5f, target.transform.position);
                }

                target.GetComponent<MonsterStatus>().ShakePosition();
                Sequence hit = DOTween.Sequence();
                hit.Append(target.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.55f, 0.2f), 0.1f))
                .Append(target.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.1f));
                Vector2 damagePos = target.transform.position;
                GameObject lightning = Pooling_Effect.instance.GetPooled_Effect_Lighting();
                // Zero-duration tweens set the lightning at once, 0.5 above the target while
                // keeping its own z.
                lightning.transform.DOMove(new Vector3(damagePos.x, damagePos.y + 0.5f, lightning.transform.position.z), 0f);
                if(Tap_Max == false)
                {
                    lightning.GetComponent<SpriteRenderer>().DOColor(Color.white, 0f);
                    lightning.transform.DOScale(new Vector2(0.5f, 0.75f), 0f);
                }
                else if(Tap_Max == true)
                {
                    // A full-gauge hit shows a red bolt 1.5 times larger, shakes the camera and
                    // empties the gauge.
                    lightning.GetComponent<SpriteRenderer>().DOColor(Color.red, 0f);
                    lightning.transform.DOScale(new Vector2(0.75f, 1.125f), 0f);
                    CameraMove.instance.ShakeCamera();
                    Tap_Max = false;
                    Tap_Count = 0f;
                    Tap_Bar.fillAmount = Tap_Count;
                }
                lightning.SetActive(true);
                MainSoundManager.instance._Effect_Tap_Skill_Atk_Sound();

                // The kill is checked after the hit, so the reward is given by the tap that brings
                // hp to 0 or below.
                if(target.GetComponent<MonsterStatus>().m_Hp <= 0)
                {
                    DaengDaengScript.instance.ClickerBattleReward();
                }
            }
        }
        else if(MapMonsterManager.instance.curMonsterList.Count == 0 
            && DaengDaengScript.instance.m_Phase == DaengPhase.Battle
            && MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_Hp > 0)
        {
            // Same hit as above against the boss, using the boss font and the boss reward.
            Vector2 damagePos = MapMonsterManager.instance.m_Boss.transform.position;
            GameObject lightning = Pooling_Effect.instance.GetPooled_Effect_Lighting();
            
            double _tap_Atk = Value.ValueCalculation.Calculation_Tap_Skill_Atk();
            double _Atk_pumishment = _tap_Atk * Value.ValueCalculation.Calculation_Skill_Schnauzer_Passive_02_Funishment(CharSkillDataJson.instance.m_Passive_Schnauzer_List[1].skill_level);
            double _total_Atk = (_tap_Atk + _Atk_pumishment) * BuffSystem.instance.m_buffAtk;
            GameObject damageFont = null;
                
            damageFont = Pooling_DamageFont.instance.GetPooled_DamageFont_TapAtk();
            damageFont.SetActive(true);
            
            if(Tap_Max == false)
            {
                MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_Hp -= _total_Atk;
                damageFont.GetComponent<MainDamageFont>().Init_Font_Boss(_total_Atk, damagePos);
                lightning.GetComponent<SpriteRenderer>().DOColor(Color.white, 0f);
                lightning.transform.DOScale(new Vector2(0.5f, 0.75f), 0f);
            }
            else if(Tap_Max == true)
            {
                MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_Hp -= _total_Atk * 5f;
                damageFont.GetComponent<MainDamageFont>().Init_Font_Boss(_total_Atk * 5f, damagePos);
                lightning.GetComponent<SpriteRenderer>().DOColor(Color.red, 0f);
                lightning.transform.DOScale(new Vector2(0.75f, 1.125f), 0f);
                CameraMove.instance.ShakeCamera();
                Tap_Max = false;
                Tap_Count = 0f;
                Tap_Bar.fillAmount = Tap_Count;
            }
            
            lightning.transform.DOMove(new Vector3(damagePos.x, damagePos.y + 0.5f, lightning.transform.position.z), 0f);
            lightning.SetActive(true);
            MainSoundManager.instance._Effect_Tap_Skill_Atk_Sound();

            if(MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().m_Hp <= 0)
            {
                DaengDaengScript.instance.ClickerBattleReward_Boss();
            }
        }
    }

    /// <summary>
    /// Heals in any phase, after the same isMove and MovingCheck step as the attack.
    /// </summary>
    public void Clicker_Heal()
    {
        if(MapMonsterManager.instance.curMonsterList.Count != 0
        && DaengDaengScript.instance.m_Phase != DaengPhase.Battle
        && DaengDaengScript.instance.isMoving == false)
        {
            DaengDaengScript.instance.isMove = true;
            DaengDaengScript.instance.MovingCheck();
        }

        double _tap_Heal = Value.ValueCalculation.Calculation_Tap_Skill_Heal();
        // Entry 2 of m_Passive_Schnauzer_List raises the heal before the buff multiplier is
        // applied.
        double _Heal_PotionUp = _tap_Heal * Value.ValueCalculation.Calculation_Skill_Schnauzer_Passive_03_PotionUp(CharSkillDataJson.instance.m_Passive_Schnauzer_List[2].skill_level);
        double _total_Heal = (_tap_Heal + _Heal_PotionUp) * BuffSystem.instance.m_buffAtk;
        int isMaxTap= 0;
        if(!Tap_Max)
        {
            DaengDaengScript.instance.m_dogsHp += _total_Heal;
            // The pool gets the full amount while each dog's number shows its share. A total of
            // 300 with 3 active dogs adds 300 and shows 100 per dog; on a full gauge it adds 1500
            // and shows 500 each.
            _total_Heal /= GameManager.instance.m_ActiveCount;
            isMaxTap = (int)MyEnum.IsMaxTap.Normal;
        }
        else if(Tap_Max)
        {
            DaengDaengScript.instance.m_dogsHp += _total_Heal * 5f;
            _total_Heal /= GameManager.instance.m_ActiveCount;
            isMaxTap = (int)MyEnum.IsMaxTap.Max;
            Tap_Max = false;
            Tap_Count = 0f;
            Tap_Bar.fillAmount = Tap_Count;
        }

        for(int i = 0; i < GameManager.instance.m_ActiveCount; i++)
        {
            GameObject healEffect = null;

            // dogsPos needs an entry for each active dog.
            Vector3 pos = dogsPos[i].position;
            GameObject damageFont = Pooling_DamageFont.instance.GetPooled_HealFont();
            damageFont.SetActive(true);
            if(isMaxTap == (int)MyEnum.IsMaxTap.Normal)
            {
                healEffect = Pooling_Effect.instance.GetPooled_Effect_Heal();
                damageFont.GetComponent<MainDamageFont>().Init_Heal(_total_Heal, pos);
            }
            else if(isMaxTap == (int)MyEnum.IsMaxTap.Max)
            {
                healEffect = Pooling_Effect.instance.GetPooled_Effect_Heal_Max();
                damageFont.GetComponent<MainDamageFont>().Init_Heal(_total_Heal*5f, pos);
            }

            healEffect.transform.position = new Vector2(dogsPos[i].position.x, dogsPos[i].position.y);
            healEffect.SetActive(true);
        }
        
        MainSoundManager.instance._Effect_Tap_Skill_Heal_Sound();

        // Hp is clamped after adding, so any heal past the maximum is lost.
        if(DaengDaengScript.instance.m_dogsHp >= DaengDaengScript.instance.m_dogsMaxHp)
        {
            DaengDaengScript.instance.m_dogsHp = DaengDaengScript.instance.m_dogsMaxHp;
        }
    }

    public void Clicker_Gold()
    {
        if(MapMonsterManager.instance.curMonsterList.Count != 0
         && DaengDaengScript.instance.m_Phase != DaengPhase.Battle
          && DaengDaengScript.instance.isMoving == false)
        {
            DaengDaengScript.instance.isMove = true;
            DaengDaengScript.instance.MovingCheck();
        }

        // Converts the tap's screen position to world space; storing it in a Vector2 drops the z.
        Vector2 input = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        double m_tap_Gold = Value.ValueCalculation.Calculation_Tap_Skill_Gold() * BuffSystem.instance.m_buffGold;

        // A full gauge multiplies the buffed tap gold by 5 and then empties the gauge.
        if(!Tap_Max)
        {
            Drop_Gold(m_tap_Gold, input);
        }
        else if(Tap_Max)
        {
            Drop_Gold(m_tap_Gold*5f, input);
            Tap_Max = false;
            Tap_Count = 0f;
            Tap_Bar.fillAmount = Tap_Count;
        }
    }

    /// <summary>
    /// Unlike the delayed credit in DropGoldData, the gold is added to the player at once here, and
    /// the coin burst is only visual.
    /// </summary>
    void Drop_Gold(double m_gold, Vector2 input)
    {
        MainSoundManager.instance._Effect_Item_Tap_Gold_Get_Sound();
        UserDataScript.instance.Update_Add_Gold(m_gold);
        Vector3 dropPos = new Vector3(input.x, input.y, -0.2f);
        GameObject tapGold = Pooling_Item.instance.GetPooled_Item_TapGold();
        // The pooled object sits at the tap point with z 0, while its coins land at z -0.2.
        tapGold.transform.localPosition = new Vector3(dropPos.x, dropPos.y, 0f);
        tapGold.GetComponent<TapGoldData>().Initialize_Tap_Gold(dropPos);
        tapGold.SetActive(true);
        Sequence s = DOTween.Sequence();
        // The gold icon is first snapped to scale 1, so each pulse to 1.2 and back starts from
        // normal size.
        s.Append(gold_Icon.transform.DOScale(1f, 0f))
        .Append(gold_Icon.transform.DOScale(1.2f, 0.2f))
        .Append(gold_Icon.transform.DOScale(1f, 0.2f));
        
        Vector2 pos = new Vector2(-220, 580);
        GameObject goldFont = Pooling_DamageFont.instance.GetPooled_GoldFont();
        goldFont.GetComponent<TapGoldFont>().Init_Font(m_gold, pos);
        goldFont.SetActive(true);
    }

}

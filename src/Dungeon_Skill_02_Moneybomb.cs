/*
 * Plays the second active skill, a heal on every dog in curDogs. Initialize_Moneybomb marks the
 * skill as running, heals at once and tweens the object upward with its animator off. When the
 * move ends, MoneyBomb turns the animator on and schedules ActiveFalse, which clears isActive and
 * hides skill_Moneybomb.
 */
using DG.Tweening;
using UnityEngine;

public class Dungeon_Skill_02_Moneybomb : MonoBehaviour
{
    public GameObject skill_Moneybomb;

    private int speed;

    void Start()
    {
      
    }

    public void Initialize_Moneybomb()
    {
        MainSoundManager.instance._Effect_Char_Skill_Beagle_Sound();

        Dungeon_Skill_Manager.instance.isActive = true;

        speed = BuffSystem.instance.m_buffSpeed;
        this.transform.localPosition = new Vector2(0, 100);
        this.transform.GetComponent<Animator>().Rebind();
        // Rebinding and then disabling the animator holds the animation at its start until the
        // upward move finishes.
        this.transform.GetComponent<Animator>().enabled = false;
        this.transform.DOLocalMoveY(355, 0.2f / speed).OnComplete(() => MoneyBomb());

        // Unlike the move, this 0.2 s scale tween is not divided by speed.
        this.transform.DOScale(100, 0.2f);
        // The heal lands when the skill starts, not when the animation plays.
        Damage_Calculation();
    }

    void MoneyBomb()
    {
        // With speed 2, the skill stays up for 0.1 s of travel plus 0.5 s.
        Invoke("ActiveFalse", (1.0f / speed));

        this.transform.GetComponent<Animator>().enabled = true;
    }

    void ActiveFalse()
    {
        Dungeon_Skill_Manager.instance.isActive = false;
        skill_Moneybomb.SetActive(false);
    }

    /// <summary>
    /// Each living dog is healed by its own max HP times the skill factor taken from active skill
    /// level 1. For example, max HP 1000 with a factor of 0.1 heals 100. curHp stops at max HP.
    /// </summary>
    void Damage_Calculation()
    {
        for(int i=0; i< Dungeon_Dogs.instance.curDogs.Count;i++)
        {
            double healAmount = Dungeon_Dogs.instance.curDogs[i].GetComponent<Dungeon_Dogs_Status>().m_maxHP * Value.ValueCalculation.Calculation_Dungeon_Skill_Beagle_Active_Goldbomb(CharSkillDataJson.instance.m_ActiveList[1].skill_level);
            Dungeon_Dogs_Status dog = Dungeon_Dogs.instance.curDogs[i].GetComponent<Dungeon_Dogs_Status>();
            dog.curHp = System.Math.Min(dog.curHp + healAmount, dog.m_maxHP);
            // The font shows healAmount itself, not the gain left after the cap.
            DamageFont(healAmount, Dungeon_Dogs.instance.curDogs[i].transform.position);

            GameObject effect = Pooling_Effect.instance.GetPooled_Effect_Heal();
            effect.GetComponent<SpriteRenderer>().sortingOrder = 4;
            effect.transform.position = Dungeon_Dogs.instance.curDogs[i].transform.position;
            effect.SetActive(true);
        }
    }

    void DamageFont(double damage, Vector3 targetPos)
    {
        GameObject damageFont = null;
        damageFont = Pooling_DamageFont.instance.GetPooled_HealFont();
        damageFont.SetActive(true);
        damageFont.GetComponent<MainDamageFont>().Init_Heal(damage, targetPos);
    }
}

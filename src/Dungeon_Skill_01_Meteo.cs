/*
 * Plays the first active skill: three meteors fall one after another, each bursts with a camera
 * shake, and after the last burst, damage is dealt. Initialize_Meteo marks the skill as running in
 * Dungeon_Skill_Manager, places the meteors and starts the chain. Invoke calls stagger the drops,
 * and tween callbacks trigger each explosion. The third explosion schedules ActiveFalse, which
 * applies Damage_Calculation, clears isActive and hides skill_Meteo. All timings divide by the
 * shared buff speed.
 */
using DG.Tweening;
using UnityEngine;

public class Dungeon_Skill_01_Meteo : MonoBehaviour
{
    public GameObject skill_Meteo;
    public GameObject[] m_Meteo;
    public Sprite m_Meteo_Stone;
    /// <summary>
    /// Copied from BuffSystem.m_buffSpeed at start; every delay and fall time is divided by it, so
    /// speed 2 halves them.
    /// </summary>
    private int speed;

    private void Start()
    {
    }

    public void Initialize_Meteo()
    {
        Dungeon_Skill_Manager.instance.isActive = true;

        speed = BuffSystem.instance.m_buffSpeed;

        MainSoundManager.instance._Effect_Char_Skill_Daeng_Sound();

        // Each meteor gets its start spot, a -12 degree tilt, a size (30, 40 or 50) and the stone
        // sprite; its animator is switched off so the stone sprite stays visible during the fall.
        m_Meteo[0].transform.localPosition = new Vector2(-522, 805);
        m_Meteo[0].transform.localRotation = Quaternion.Euler(0, 0, -12);
        m_Meteo[0].transform.localScale = new Vector3(30, 30, 1);
        m_Meteo[0].GetComponent<SpriteRenderer>().sprite = m_Meteo_Stone;
        m_Meteo[0].GetComponent<Animator>().enabled = false;
        m_Meteo[0].SetActive(true);

        m_Meteo[1].transform.localPosition = new Vector2(-150, 1000);
        m_Meteo[1].transform.localRotation = Quaternion.Euler(0, 0, -12);
        m_Meteo[1].transform.localScale = new Vector3(40, 40, 1);
        m_Meteo[1].GetComponent<SpriteRenderer>().sprite = m_Meteo_Stone;
        m_Meteo[1].GetComponent<Animator>().enabled = false;
        m_Meteo[1].SetActive(true);

        m_Meteo[2].transform.localPosition = new Vector2(-400, 1040);
        m_Meteo[2].transform.localRotation = Quaternion.Euler(0, 0, -12);
        m_Meteo[2].transform.localScale = new Vector3(50, 50, 1);
        m_Meteo[2].GetComponent<SpriteRenderer>().sprite = m_Meteo_Stone;
        m_Meteo[2].GetComponent<Animator>().enabled = false;
        m_Meteo[2].SetActive(true);

        Skill_Meteo();

    }

    private void Skill_Meteo()
    {
        //메테오 1 낙하
        m_Meteo[0].transform.DOLocalMove(new Vector2(-175, 115), 0.5f / speed).SetEase(Ease.Linear).OnComplete(() => Meteo_Expolsion_01());

        // Meteor 0 falls first, meteor 1 starts 0.15/speed later, and meteor 2 starts 0.3/speed
        // after that. At speed 1, falls start at 0, 0.15 and 0.45 s and each lasts 0.5 s, so
        // bursts come at 0.5, 0.65 and 0.95 s, and damage comes at 1.45 s. Invoke finds the method
        // by its name string, so renaming a drop method breaks the chain.
        Invoke("Meteo_Drop_01", 0.15f / speed);

    }

    private void Meteo_Drop_01()
    {
        //메테오2 낙하
        m_Meteo[1].transform.DOLocalMove(new Vector2(250, 200), 0.5f / speed).SetEase(Ease.Linear).OnComplete(() => Meteo_Expolsion_02());


        Invoke("Meteo_Drop_02", 0.3f / speed);
    }

    private void Meteo_Drop_02()
    {
        //메테오3 낙하
        m_Meteo[2].transform.DOLocalMove(new Vector2(45, 175), 0.5f / speed).SetEase(Ease.Linear).OnComplete(() => Meteo_Expolsion_03());
    }

    private void Meteo_Expolsion_01()
    {
        // The rotation tween with duration 0 levels the meteor at once; enabling and rebinding the
        // animator then starts the burst animation from the beginning.
        Dungeon_Camera.instance.ShakeCamera();
        // 메테오 1 낙하 후 폭발
        m_Meteo[0].transform.DORotate(new Vector3(0, 0, 0), 0);
        m_Meteo[0].GetComponent<Animator>().enabled = true;
        m_Meteo[0].GetComponent<Animator>().Rebind();
    }

    private void Meteo_Expolsion_02()
    {
        Dungeon_Camera.instance.ShakeCamera();
        // 메테오 2 낙하 후 폭발
        m_Meteo[1].transform.DORotate(new Vector3(0, 0, 0), 0);
        m_Meteo[1].GetComponent<Animator>().enabled = true;
        m_Meteo[1].GetComponent<Animator>().Rebind();
    }

    private void Meteo_Expolsion_03()
    {
        Dungeon_Camera.instance.ShakeCamera();
        // 메테오 3 낙하 후 폭발
        m_Meteo[2].transform.DORotate(new Vector3(0, 0, 0), 0);
        m_Meteo[2].GetComponent<Animator>().enabled = true;
        m_Meteo[2].GetComponent<Animator>().Rebind();
        // Only the last burst schedules the end, so damage and cleanup wait 0.5/speed after meteor
        // 2 lands.
        Invoke("ActiveFalse", 0.5f / speed);
    }

    private void Damage_Calculation()
    {
        //다음 턴 시 메테오 폭발 피해
        double Atk = Dungeon_Dogs.instance.dogs[0].GetComponent<Dungeon_Dogs_Status>().m_atk;
        // Damage is based on dog 0's attack: Attack = Atk × (1 + skill factor for active skill 0's
        // level). Atk 100 with a factor of 0.5 gives 150.
        double Attack = 0.0;
        Attack = Atk + (Atk * Value.ValueCalculation.Calculation_Dungeon_Skill_Daeng_Active_Meteo(CharSkillDataJson.instance.m_ActiveList[0].skill_level));

        switch(DungeonManager.instance.dungeon_Type)
        {
            //던전전투일 때
            case 0:
                // In a normal dungeon, every monster in m_Monsters that is active in the hierarchy
                // takes the hit, and isBoss chooses the font style; HP at or below zero calls
                // Monster_Dead.
                for (int i = 0; i < Dungeon_MonsterManager.instance.m_Monsters.Count; i++)
                {
                    if (Dungeon_MonsterManager.instance.m_Monsters[i].activeInHierarchy == true)
                    {
                        Dungeon_MonsterManager.instance.m_Monsters[i].GetComponent<Dungeon_Monster_Status>().m_curHP -= Attack;

                        if (DungeonManager.instance.isBoss == false)
                        {
                            DamageFont(Attack, "Normal", Dungeon_MonsterManager.instance.m_Monsters[i].transform.position);
                        }
                        else if (DungeonManager.instance.isBoss == true)
                        {
                            DamageFont(Attack, "Boss", Dungeon_MonsterManager.instance.m_Monsters[i].transform.position);
                        }

                        //만약 체력이 0보다 낮으면 죽는다
                        if (Dungeon_MonsterManager.instance.m_Monsters[i].GetComponent<Dungeon_Monster_Status>().m_curHP <= 0)
                        {
                            Dungeon_MonsterManager.instance.m_Monsters[i].GetComponent<Dungeon_Monster_Status>().Monster_Dead();
                        }
                    }

                }
                break;

                //도둑고양이 레이드 때
            case 1:
                // In a raid, only m_Boss is hit, always with the boss font.
                Dungeon_MonsterManager.instance.m_Boss.GetComponent<Dungeon_Monster_Status>().m_curHP -= Attack;
                DamageFont(Attack, "Boss", Dungeon_MonsterManager.instance.m_Boss.transform.position);

                if (Dungeon_MonsterManager.instance.m_Boss.GetComponent<Dungeon_Monster_Status>().m_curHP <= 0)
                {
                    Dungeon_MonsterManager.instance.m_Boss.GetComponent<Dungeon_Monster_Status>().Monster_Dead();
                }
                break;
        }

    }

    private void ActiveFalse()
    {
        // Damage is applied before isActive is cleared and the root is hidden.
        Damage_Calculation();
        Dungeon_Skill_Manager.instance.isActive = false;
        skill_Meteo.SetActive(false);
    }

    /// <summary>
    /// Both cases take the skill font from the pool; only the Init call differs.
    /// </summary>
    void DamageFont(double damage, string battleType, Vector3 targetPos)
    {
        switch (battleType)
        {
            case "Normal":
                GameObject damageFont = null;
                damageFont = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();
                damageFont.SetActive(true);
                damageFont.GetComponent<MainDamageFont>().Init_Font(damage, targetPos);
                break;
            case "Boss":
                GameObject damageFont_Boss = null;
                damageFont_Boss = Pooling_DamageFont.instance.GetPooled_Skill_DamgeFont();
                damageFont_Boss.SetActive(true);
                damageFont_Boss.GetComponent<MainDamageFont>().Init_Font_Boss(damage, targetPos);
                break;
        }
    }
}

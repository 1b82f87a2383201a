using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds monster art and stats per world and runs the boss entrance. Only the first instance
/// survives.
/// </summary>
public class MapMonsterManager : MonoBehaviour
{
    public static MapMonsterManager instance;
    public List<GameObject> curMonsterList;

    [Header("Monster Data")]
    public Sprite[] m_Mimic;
    public RuntimeAnimatorController[] m_Mimic_Anim; 

    [Header("Stage Monster")]
    public Sprite[] Stage_1_Monsters;
    public RuntimeAnimatorController[] Stage_1_Monsters_Anim;
    public Sprite[] Stage_2_Monsters;
    public RuntimeAnimatorController[] Stage_2_Monsters_Anim;
    public Sprite[] Stage_3_Monsters;
    public RuntimeAnimatorController[] Stage_3_Monsters_Anim; 
    public Sprite[] Stage_4_Monsters;
    public RuntimeAnimatorController[] Stage_4_Monsters_Anim; 
    public Sprite[] Stage_5_Monsters;
    public RuntimeAnimatorController[] Stage_5_Monsters_Anim; 
    public Sprite[] Stage_6_Monsters;
    public RuntimeAnimatorController[] Stage_6_Monsters_Anim;

    [Header("Boss Data")]
    public GameObject m_Boss;
    public Sprite[] boss_Monsters;
    public RuntimeAnimatorController[] boss_Monsters_Anim;

    public Transform m_BossPosition;

    [Header("Stage_Monster_Status")]
    public double stage_atk;
    public double stage_hp;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }

        curMonsterList = new List<GameObject>();
    }

    public void Initialize_Monster_Status()
    {
        stage_atk = UserDataJson.instance.userData.user_monster_status_atk;
        stage_hp = UserDataJson.instance.userData.user_monster_status_hp;
    }

    /// <summary>
    /// Recomputes the stats from the current stage and puts them into the user data, so the next
    /// save keeps them.
    /// </summary>
    public void Update_Monster_Status()
    {
        stage_atk = Value.ValueCalculation.Calculation_MonsterStat_Atk(UserDataScript.instance.m_Stage);
        stage_hp = Value.ValueCalculation.Calculation_MonsterStat_Hp(UserDataScript.instance.m_Stage);
        UserDataJson.instance.userData.user_monster_status_atk = stage_atk;
        UserDataJson.instance.userData.user_monster_status_hp = stage_hp;
    }

    /// <summary>
    /// The boss starts invisible 5 units above its anchor. It fades in over 0.5 s while dropping
    /// for 1 s, and the battle setup waits for the drop to finish.
    /// </summary>
    public void BossEncounter()
    {
        m_Boss.GetComponent<SpriteRenderer>().DOFade(0, 0);

        m_Boss.transform.position = new Vector2(m_BossPosition.position.x, m_BossPosition.position.y + 5f); 

        // boss_Monsters and its animators are indexed by cur_Stage, so they need six entries each.
        switch (MapDataManager.instance.cur_Stage)
        {
            case 0:
                m_Boss.GetComponent<SpriteRenderer>().sprite = boss_Monsters[0];
                m_Boss.GetComponent<Animator>().runtimeAnimatorController = boss_Monsters_Anim[0];
                break;
            case 1:
                m_Boss.GetComponent<SpriteRenderer>().sprite = boss_Monsters[1];
                m_Boss.GetComponent<Animator>().runtimeAnimatorController = boss_Monsters_Anim[1];
                break;
            case 2:
                m_Boss.GetComponent<SpriteRenderer>().sprite = boss_Monsters[2];
                m_Boss.GetComponent<Animator>().runtimeAnimatorController = boss_Monsters_Anim[2];
                break;
            case 3:
                m_Boss.GetComponent<SpriteRenderer>().sprite = boss_Monsters[3];
                m_Boss.GetComponent<Animator>().runtimeAnimatorController = boss_Monsters_Anim[3];
                break;
            case 4:
                m_Boss.GetComponent<SpriteRenderer>().sprite = boss_Monsters[4];
                m_Boss.GetComponent<Animator>().runtimeAnimatorController = boss_Monsters_Anim[4];
                break;
            case 5:
                m_Boss.GetComponent<SpriteRenderer>().sprite = boss_Monsters[5];
                m_Boss.GetComponent<Animator>().runtimeAnimatorController = boss_Monsters_Anim[5];
                break;
        }

        m_Boss.SetActive(true);
        m_Boss.transform.DOMoveY(m_BossPosition.position.y, 1f).OnComplete(BossBattleReady);
        m_Boss.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
    }

    void BossBattleReady()
    {
        StartCoroutine(DaengDaengScript.instance.Boss_Ready());
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that sets up each wave's monsters and holds the total health for the shared health
/// bar.
/// </summary>
public class Dungeon_MonsterManager : MonoBehaviour
{
    public static Dungeon_MonsterManager instance;

    [Header("Normal Monsters")]
    //등장되어있는 몬스터를 전부 저장해두는 리스트
    public List<GameObject> m_curMonsters;

    //등장가능한 몬스터를 전부 저장해두는 리스트
    public List<GameObject> m_Monsters;

    public RuntimeAnimatorController[] monster_Anims;

    [Header("Boss Monsters")]
    public GameObject m_Boss;

    [Header("Monster HP")]
    public GameObject m_HpBar;
    public double monster_Hp;

    private void Awake()
    {
        if(instance == null) 
        {
            instance = this;
        }
        else if(instance != null) 
        {
            // A second copy destroys its whole GameObject, not just this component.
            Destroy(this.gameObject);
        }
    }

    void Start()
    {

    }

    //현재 스테이지, 현재 웨이브별 몬스터 세팅 정보에 맞추어서 몬스터 세팅
    public void Initialzed_Monster()
    {
        int monster_State_Count = 0;
        switch (DungeonManager.instance.dungeon_Type)
        {
            case 0:
                //몬스터 숫자 배정
                switch (DungeonManager.instance.wave)
                {
                    case 1:
                        monster_State_Count = 3;
                        break;
                    case 2:
                        monster_State_Count = 4;
                        break;
                    case 3:
                        // Every fifth tower stage makes wave 3 a single boss. The flag must be set
                        // before Initialize_Monster reads it.
                        if (DungeonManager.instance.tower_stage % 5 == 0)
                        {
                            DungeonManager.instance.isBoss = true;
                        }

                        if(DungeonManager.instance.isBoss == false)
                        {
                            monster_State_Count = 5;
                        }
                        else if(DungeonManager.instance.isBoss == true)
                        {
                            monster_State_Count = 1;
                        }
                        break;
                }


                //몬스터 중복을 방지하기 위해 등장 몬스터 리스트 초기화
                m_curMonsters = new List<GameObject>();

                //일반 몬스터에 대해서는
                if (monster_State_Count > 1)
                {
                    //지정된 숫자에 해당하는 만큼의 몬스터가
                    for (int i = 0; i < monster_State_Count; i++)
                    {
                        //리스트 순서대로 m_Monster안에 있는 몬스터들을 활성화 후 초기화
                        m_Monsters[i].SetActive(true);
                        // SetActive runs before Initialize_Monster so that the activeInHierarchy
                        // check inside it adds this monster's health to the total.
                        m_Monsters[i].GetComponent<Dungeon_Monster_Status>().Initialize_Monster();

                        //그 몬스터들을 현재 필드에 있는 몬스터 배열에 추가
                        m_curMonsters.Add(m_Monsters[i]);
                    }
                }
                //보스 몬스터에 대해서는
                else if (monster_State_Count <= 1)
                {
                    //필드에 몬스터가 등장했다고 표시하고, 몬스터 초기화
                    m_Boss.SetActive(true);
                    m_Boss.GetComponent<Dungeon_Monster_Status>().Initialize_Monster();

                    //그 몬스터들을 현재 필드에 있는 몬스터 배열에 추가
                    m_curMonsters.Add(m_Boss);
                }

                break;
            case 1:
                //몬스터 중복을 방지하기 위해 등장 몬스터 리스트 초기화
                m_curMonsters = new List<GameObject>();

                //필드에 몬스터가 등장했다고 표시하고, 몬스터 초기화
                m_Boss.SetActive(true);
                m_Boss.GetComponent<Dungeon_Monster_Status>().Initialize_Monster();

                //그 몬스터들을 현재 필드에 있는 몬스터 배열에 추가
                m_curMonsters.Add(m_Boss);
                break;
        }
    }

    public void Battle()
    {
        //몬스터hp바 Script를 활성화
        m_HpBar.GetComponent<Dungeon_Monster_Public_HpBar>().enabled = true;

        //몬스터hp바의 최대체력값에 계산된 몬스터의 최대체력을 참조시킴.
        m_HpBar.GetComponent<Dungeon_Monster_Public_HpBar>().MaxValue = monster_Hp;

        //등장되어있는 모든 몬스터들에 대해서
        for(int i = 0; i < m_curMonsters.Count; i++)
        {
            //타겟설정 진행
            m_curMonsters[i].GetComponent<Dungeon_Monster_Status>().TargetCheck();
        }
    }

    public void WaveClear()
    {
        //몬스터 체력 초기화
        monster_Hp = 0;

        //몬스터hp바 스크립트 비활성화
        m_HpBar.GetComponent<Dungeon_Monster_Public_HpBar>().enabled = false;

        //몬스터hp바 최대체력값 1로 초기화
        m_HpBar.GetComponent<Dungeon_Monster_Public_HpBar>().MaxValue = 1;
    }

    public void BattleStop()
    {
        //몬스터 체력 초기화
        monster_Hp = 0;

        //몬스터hp바 스크립트 비활성화
        m_HpBar.GetComponent<Dungeon_Monster_Public_HpBar>().enabled = false;

        //몬스터hp바 최대체력값 1로 초기화
        m_HpBar.GetComponent<Dungeon_Monster_Public_HpBar>().MaxValue = 1;

        //등장되어있는 모든 몬스터들에 대해서
        for (int i = 0; i < m_curMonsters.Count; i++)
        {
            //배틀정지 진행
            m_curMonsters[i].GetComponent<Dungeon_Monster_Status>().Battle_End();
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/*  Character Skill Data
 *  강아지들의 스킬 목록을 가지고 있습니다.
 *  m_ActiveList         : 액티브 스킬 4개 (0 메테오, 1 골드 폭탄, 2 위협, 3 기절)
 *  m_Dungeon_ActiveList : 던전에서 쓰는 액티브 스킬 4개 (이름, 설명, 재사용 시간만 사용하고 레벨은 m_ActiveList를 따릅니다)
 *  m_Passive_*_List     : 강아지마다 패시브 스킬 5개 (초월 레벨에 따라 오릅니다)
 *  스킬 번호 : 액티브 101 ~ 104, 던전 201 ~ 204, 패시브 (강아지 1 ~ 4) * 1000 + 1 ~ 5
 *  처음 실행하면 기본 데이터로 만들어 CharSkillData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class CharSkillDataJson : MonoBehaviour
{
    public static CharSkillDataJson instance;

    const string FileName = "CharSkillData.json";

    public List<CharSkillData> m_ActiveList = new List<CharSkillData>();
    public List<CharSkillData> m_Dungeon_ActiveList = new List<CharSkillData>();
    public List<CharSkillData> m_Passive_Daeng_List = new List<CharSkillData>();
    public List<CharSkillData> m_Passive_Beagle_List = new List<CharSkillData>();
    public List<CharSkillData> m_Passive_French_List = new List<CharSkillData>();
    public List<CharSkillData> m_Passive_Schnauzer_List = new List<CharSkillData>();

    // 패시브 스킬 최대 레벨
    const int Passive_Max_Level = 10;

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
    }

    public void CheckJson()
    {
        JsonManager.Load(this, FileName, Create_CharSkillData);
    }

    public void Json_Save_CharSkill()
    {
        JsonManager.Save(this, FileName);
    }

    /// <summary>
    /// A new player's skills. Active skills start at level 1 (bought with soul stones up to their
    /// max level); passives start at level 0 and rise with the dog's transcendence level. Effect
    /// values come from the Value.ValueCalculation formulas and fill {0} of skill_exp.
    /// </summary>
    void Create_CharSkillData()
    {
        // Active (메인 전투)
        m_ActiveList.Add(new CharSkillData(101, "메테오", "일정 확률로 메테오를 떨어뜨려 공격력의 {0} 만큼 추가 피해를 줍니다.", 1, 50, 0));
        m_ActiveList.Add(new CharSkillData(102, "골드 폭탄", "일정 확률로 골드 폭탄을 터뜨려 스테이지 골드의 {0} 만큼 골드를 얻습니다.", 1, 50, 0));
        m_ActiveList.Add(new CharSkillData(103, "위협", "전투를 시작할 때 몬스터를 위협해 공격력과 체력을 {0} 낮춥니다.", 1, 10, 0));
        m_ActiveList.Add(new CharSkillData(104, "기절", "{0} 확률로 몬스터를 3초 동안 기절시킵니다.", 1, 50, 0));

        // Active (던전), 재사용 시간은 초 단위
        m_Dungeon_ActiveList.Add(new CharSkillData(201, "메테오", "메테오를 떨어뜨려 공격력의 {0} 만큼 추가 피해를 줍니다.", 1, 50, 10));
        m_Dungeon_ActiveList.Add(new CharSkillData(202, "머니 힐링", "모든 강아지의 체력을 최대 체력의 {0} 만큼 회복합니다.", 1, 50, 15));
        m_Dungeon_ActiveList.Add(new CharSkillData(203, "위협", "몬스터를 위협해 10초 동안 공격력을 {0} 낮춥니다.", 1, 10, 12));
        m_Dungeon_ActiveList.Add(new CharSkillData(204, "강타", "몬스터를 강타해 기절시킵니다. (기절 시간 {0})", 1, 50, 8));

        // Passive (대댕이)
        m_Passive_Daeng_List.Add(new CharSkillData(1001, "트리플 킥", "대댕이의 공격력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Daeng_List.Add(new CharSkillData(1002, "할퀴기", "대댕이의 치명타 공격력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Daeng_List.Add(new CharSkillData(1003, "튼튼함", "모든 강아지의 체력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Daeng_List.Add(new CharSkillData(1004, "조준", "모든 강아지의 치명타 확률이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Daeng_List.Add(new CharSkillData(1005, "반사", "{0} 확률로 몬스터의 공격을 되돌려 줍니다.", 0, Passive_Max_Level, 0));

        // Passive (비글)
        m_Passive_Beagle_List.Add(new CharSkillData(2001, "시간 조작", "캐릭터 레벨업에 드는 골드가 {0} 감소합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Beagle_List.Add(new CharSkillData(2002, "골드 헌터", "몬스터를 처치할 때 얻는 골드가 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Beagle_List.Add(new CharSkillData(2003, "영혼 헌터", "환생할 때 얻는 영혼석이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Beagle_List.Add(new CharSkillData(2004, "힘자랑", "모든 강아지의 공격력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Beagle_List.Add(new CharSkillData(2005, "도둑의 마음", "보스를 처치할 때 영혼석을 {0} 만큼 더 얻습니다.", 0, Passive_Max_Level, 0));

        // Passive (프렌치)
        m_Passive_French_List.Add(new CharSkillData(3001, "힘자랑", "모든 강아지의 공격력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_French_List.Add(new CharSkillData(3002, "튼튼함", "모든 강아지의 체력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_French_List.Add(new CharSkillData(3003, "할퀴기", "모든 강아지의 치명타 공격력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_French_List.Add(new CharSkillData(3004, "질주", "강아지들의 이동 속도가 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_French_List.Add(new CharSkillData(3005, "그림자", "{0} 확률로 몬스터의 공격을 피합니다.", 0, Passive_Max_Level, 0));

        // Passive (슈나우저)
        m_Passive_Schnauzer_List.Add(new CharSkillData(4001, "골드 헌터", "몬스터를 처치할 때 얻는 골드가 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Schnauzer_List.Add(new CharSkillData(4002, "응징", "탭 공격의 공격력이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Schnauzer_List.Add(new CharSkillData(4003, "포션 강화", "탭 회복의 회복량이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Schnauzer_List.Add(new CharSkillData(4004, "조준", "모든 강아지의 치명타 확률이 {0} 증가합니다.", 0, Passive_Max_Level, 0));
        m_Passive_Schnauzer_List.Add(new CharSkillData(4005, "힐 브레드", "몬스터를 처치하면 {0} 확률로 회복 빵이 떨어집니다.", 0, Passive_Max_Level, 0));
    }
}

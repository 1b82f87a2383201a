using System.Collections.Generic;
using UnityEngine;

/*  Quest Data
 *  퀘스트 창의 아홉 줄(동료, 스테이지, 골드, 소울스톤, 탭, 몬스터, 환생, 열쇠, 광고)의 단계 목록입니다.
 *  한 목록은 단계들이고, 값은 누적입니다 (다음 단계로 넘어가도 모은 수는 이어집니다).
 *  quest_check : 0 대기, 1 진행 중 (목록마다 하나), 2 보상 받음
 *  quest_reward 는 루비 개수입니다.
 *  퀘스트 번호 = 목록(1 ~ 9) * 1000 + 단계 (예: 3002 골드 획득 3단계)
 *  처음 실행하면 첫 단계가 진행 중인 표를 만들어 QuestData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class QuestDataJson : MonoBehaviour
{
    public static QuestDataJson instance;

    const string FileName = "QuestData.json";

    public List<QuestData> List_Quest_01_Char_Get = new List<QuestData>();
    public List<QuestData> List_Quest_02_Stage_Clear = new List<QuestData>();
    public List<QuestData> List_Quest_03_Gold_Get = new List<QuestData>();
    public List<QuestData> List_Quest_04_Soulstone_Get = new List<QuestData>();
    public List<QuestData> List_Quest_05_TapSkill_Use = new List<QuestData>();
    public List<QuestData> List_Quest_06_Kill_Monster = new List<QuestData>();
    public List<QuestData> List_Quest_07_Reset_Count = new List<QuestData>();
    public List<QuestData> List_Quest_08_Dungeon_Count = new List<QuestData>();
    public List<QuestData> List_Quest_09_View_Ads = new List<QuestData>();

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
        JsonManager.Load(this, FileName, Create_QuestData);
    }

    public void Save_Json_Quest()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_QuestData()
    {
        // 동료 모으기: 비글(3), 프렌치(6), 슈나우저(9 스테이지)가 합류할 때마다 1
        List_Quest_01_Char_Get = Create_Quests(1,
            new string[] { "동료 1마리 모으기", "동료 2마리 모으기", "동료 3마리 모으기" },
            new double[] { 1, 2, 3 },
            new int[] { 50, 100, 200 });

        List_Quest_02_Stage_Clear = Create_Quests(2,
            new string[] { "스테이지 10번 클리어", "스테이지 30번 클리어", "스테이지 50번 클리어", "스테이지 100번 클리어", "스테이지 200번 클리어",
                "스테이지 300번 클리어", "스테이지 500번 클리어", "스테이지 700번 클리어", "스테이지 1000번 클리어", "스테이지 2000번 클리어" },
            new double[] { 10, 30, 50, 100, 200, 300, 500, 700, 1000, 2000 },
            new int[] { 10, 20, 30, 50, 70, 100, 150, 200, 300, 500 });

        // 골드와 소울스톤은 수가 커서 화면에는 ConvertValue로 줄여 보입니다.
        List_Quest_03_Gold_Get = Create_Quests(3,
            new string[] { "골드 모으기 1단계", "골드 모으기 2단계", "골드 모으기 3단계", "골드 모으기 4단계", "골드 모으기 5단계",
                "골드 모으기 6단계", "골드 모으기 7단계", "골드 모으기 8단계", "골드 모으기 9단계", "골드 모으기 10단계" },
            new double[] { 1e4, 1e6, 1e8, 1e10, 1e13, 1e16, 1e20, 1e25, 1e30, 1e40 },
            new int[] { 10, 20, 30, 50, 70, 100, 150, 200, 300, 500 });

        List_Quest_04_Soulstone_Get = Create_Quests(4,
            new string[] { "소울스톤 모으기 1단계", "소울스톤 모으기 2단계", "소울스톤 모으기 3단계", "소울스톤 모으기 4단계", "소울스톤 모으기 5단계",
                "소울스톤 모으기 6단계", "소울스톤 모으기 7단계", "소울스톤 모으기 8단계", "소울스톤 모으기 9단계", "소울스톤 모으기 10단계" },
            new double[] { 10, 100, 1e3, 1e4, 1e5, 1e6, 1e8, 1e10, 1e12, 1e15 },
            new int[] { 10, 20, 30, 50, 70, 100, 150, 200, 300, 500 });

        // 업적 TAP_1000, TAP_10000 이 누적 1000, 10000 번째 탭에 맞춰 나옵니다.
        List_Quest_05_TapSkill_Use = Create_Quests(5,
            new string[] { "탭 100번 하기", "탭 500번 하기", "탭 1000번 하기", "탭 3000번 하기", "탭 5000번 하기",
                "탭 10000번 하기", "탭 30000번 하기", "탭 50000번 하기", "탭 100000번 하기" },
            new double[] { 100, 500, 1000, 3000, 5000, 10000, 30000, 50000, 100000 },
            new int[] { 10, 20, 30, 50, 70, 100, 150, 200, 300 });

        List_Quest_06_Kill_Monster = Create_Quests(6,
            new string[] { "몬스터 50마리 처치", "몬스터 200마리 처치", "몬스터 500마리 처치", "몬스터 1000마리 처치", "몬스터 3000마리 처치",
                "몬스터 5000마리 처치", "몬스터 10000마리 처치", "몬스터 30000마리 처치", "몬스터 50000마리 처치", "몬스터 100000마리 처치" },
            new double[] { 50, 200, 500, 1000, 3000, 5000, 10000, 30000, 50000, 100000 },
            new int[] { 10, 20, 30, 50, 70, 100, 150, 200, 300, 500 });

        List_Quest_07_Reset_Count = Create_Quests(7,
            new string[] { "환생 1번 하기", "환생 3번 하기", "환생 5번 하기", "환생 10번 하기", "환생 20번 하기",
                "환생 30번 하기", "환생 50번 하기", "환생 100번 하기" },
            new double[] { 1, 3, 5, 10, 20, 30, 50, 100 },
            new int[] { 50, 70, 100, 150, 200, 300, 400, 500 });

        List_Quest_08_Dungeon_Count = Create_Quests(8,
            new string[] { "도전 열쇠 1개 사용", "도전 열쇠 5개 사용", "도전 열쇠 10개 사용", "도전 열쇠 30개 사용", "도전 열쇠 50개 사용",
                "도전 열쇠 100개 사용", "도전 열쇠 200개 사용", "도전 열쇠 300개 사용" },
            new double[] { 1, 5, 10, 30, 50, 100, 200, 300 },
            new int[] { 20, 30, 50, 70, 100, 150, 200, 300 });

        List_Quest_09_View_Ads = Create_Quests(9,
            new string[] { "광고 1번 보기", "광고 5번 보기", "광고 10번 보기", "광고 30번 보기", "광고 50번 보기",
                "광고 100번 보기", "광고 200번 보기" },
            new double[] { 1, 5, 10, 30, 50, 100, 200 },
            new int[] { 10, 20, 30, 50, 70, 100, 150 });
    }

    /// <summary>
    /// One quest line: tier i gets index kind * 1000 + i, with nothing done yet; the first tier is
    /// the current one (quest_check 1), the others wait (0).
    /// </summary>
    List<QuestData> Create_Quests(int kind, string[] names, double[] maxValues, int[] rewards)
    {
        List<QuestData> list = new List<QuestData>();

        for (int i = 0; i < names.Length; i++)
        {
            int check = (i == 0) ? 1 : 0;
            list.Add(new QuestData(kind * 1000 + i, names[i], maxValues[i], 0, rewards[i], check));
        }

        return list;
    }
}

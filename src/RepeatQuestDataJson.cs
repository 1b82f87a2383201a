using System.Collections.Generic;
using UnityEngine;

/*  Repeat Quest Data
 *  화면 왼쪽의 반복 퀘스트 목록입니다. 한 번에 하나(re_quest_check 1)만 진행하고,
 *  보상(루비)을 받으면 무작위로 새 퀘스트를 고릅니다.
 *  줄 번호가 곧 퀘스트 종류라서 순서를 바꾸면 안 됩니다 (코드가 줄 번호를 enum, 숫자와 비교합니다).
 *  0 몬스터 처치, 1 몬스터 연속 처치 (UI_RepeatQueset.Repeat_Request_Type)
 *  2 스테이지 클리어, 3 스테이지 연속 클리어 (UI_RepeatQueset.Repeat_Request_Type)
 *  4, 5 캐릭터 레벨업 (DefineData.RepeatQuestRequest)
 *  6, 7 탭 (MainClickerSystem)
 *  처음 실행하면 0번을 진행 중으로 만들어 RepeatQuestData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class RepeatQuestDataJson : MonoBehaviour
{
    public static RepeatQuestDataJson instance;

    const string FileName = "RepeatQuestData.json";

    public List<RepaetQuestData> List_Repeat_Quests = new List<RepaetQuestData>();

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
        JsonManager.Load(this, FileName, Create_RepeatQuestData);
    }

    public void Save_Json_Repeat_Quest()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_RepeatQuestData()
    {
        // 번호, 이름, 목표, 진행, 보상 루비, 진행 중(1)
        List_Repeat_Quests.Add(new RepaetQuestData(0, "몬스터 처치", 30, 0, 10, 1));
        List_Repeat_Quests.Add(new RepaetQuestData(1, "몬스터 연속 처치", 50, 0, 15, 0));
        List_Repeat_Quests.Add(new RepaetQuestData(2, "스테이지 클리어", 3, 0, 10, 0));
        List_Repeat_Quests.Add(new RepaetQuestData(3, "스테이지 연속 클리어", 5, 0, 15, 0));
        List_Repeat_Quests.Add(new RepaetQuestData(4, "대댕이 레벨업", 10, 0, 10, 0));
        List_Repeat_Quests.Add(new RepaetQuestData(5, "동료 레벨업", 30, 0, 15, 0));
        List_Repeat_Quests.Add(new RepaetQuestData(6, "탭 공격", 100, 0, 10, 0));
        List_Repeat_Quests.Add(new RepaetQuestData(7, "탭 연타", 300, 0, 20, 0));
    }
}

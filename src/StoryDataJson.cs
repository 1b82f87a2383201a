using System.Collections.Generic;
using UnityEngine;

/*  Story Data
 *  스토리북에 나오는 컷툰 목록입니다. 줄 번호 = 컷툰 번호 (UI_Cutoon.Initialze_Cutoon)
 *  0 프롤로그 (처음 시작), 1 ~ 3 동료 합류 (3, 6, 9 스테이지)
 *  4 ~ 8 스테이지 도달 (5, 20, 50, 100, 250 스테이지, 새 지역이 열립니다)
 *  9 도전의 탑, 10 도둑 고양이 (처음 입장할 때)
 *  story_kind : 0 프롤로그, 1 동료, 2 스테이지, 3 던전
 *  story_get_value : 0 아직 못 봄 (잠김), 1 봄
 *  처음 실행하면 모두 잠긴 표를 만들어 StoryData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class StoryDataJson : MonoBehaviour
{
    public static StoryDataJson instance;

    const string FileName = "StoryData.json";

    public List<StoryData> List_Storys = new List<StoryData>();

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
        JsonManager.Load(this, FileName, Create_StoryData);
    }

    public void Save_Json_Story()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_StoryData()
    {
        // 번호, 제목, 종류, 잠겨 있을 때 보이는 안내, 봤는지
        List_Storys.Add(new StoryData(0, "프롤로그 - 대댕이의 모험", 0, "게임을 처음 시작하면 열립니다", 0));
        List_Storys.Add(new StoryData(1, "새 친구 비글", 1, "3 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(2, "새 친구 프렌치", 1, "6 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(3, "새 친구 슈나우저", 1, "9 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(4, "첫 번째 여정", 2, "5 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(5, "두 번째 여정", 2, "20 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(6, "세 번째 여정", 2, "50 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(7, "네 번째 여정", 2, "100 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(8, "다섯 번째 여정", 2, "250 스테이지에 도달하면 열립니다", 0));
        List_Storys.Add(new StoryData(9, "도전의 탑", 3, "도전의 탑에 처음 입장하면 열립니다", 0));
        List_Storys.Add(new StoryData(10, "도둑 고양이", 3, "도둑 고양이 던전에 처음 입장하면 열립니다", 0));
    }
}

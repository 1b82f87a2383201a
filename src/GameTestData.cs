using System.Collections.Generic;
using UnityEngine;

/*  Game Test Data
 *  테스트용 기록입니다. 스테이지를 깰 때마다 GameTestScript가 한 줄(GameTest)씩 더하고
 *  GameTest.json에 저장합니다. 처음 실행하면 빈 목록으로 시작합니다.
 */

public class GameTestData : MonoBehaviour
{
    public static GameTestData instance;

    const string FileName = "GameTest.json";

    public List<GameTest> testDataList = new List<GameTest>();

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
        JsonManager.Load(this, FileName, () => testDataList = new List<GameTest>());
    }

    public void SaveJson()
    {
        JsonManager.Save(this, FileName);
    }
}

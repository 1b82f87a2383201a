using System.Collections.Generic;
using UnityEngine;

/*  Daily Data
 *  매일 출석 20칸입니다. 하루에 한 칸씩 차례로 받고, 20칸을 다 받은 다음 날 출석 레벨이 오르며 처음부터 다시 시작합니다.
 *  번호 10000 ~ 10019 (보상 우편에는 번호 - 10000 + 1 일차로 적힙니다)
 *  daily_item  : 1 루비, 2 황금뼈, 3 소울스톤, 4 열쇠
 *  daily_value : 받을 양 (ValueCalculation.Calculation_DailyCheck_Value를 거쳐 그대로 지급)
 *  daily_get   : 0 안 받음, 1 받음
 *  daily_time  : "0" 한 번도 안 받음, 그 밖에는 받은 서버 시간 (DateTime.ToString)
 *  처음 실행하면 기본 보상으로 만들어 DailyData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class DailyDataJson : MonoBehaviour
{
    public static DailyDataJson instance;

    const string FileName = "DailyData.json";

    // UI_DailyCheck가 20칸을 만들고, 다시 시작할 때 이 목록 전체를 20칸에 맞춰 돌므로 꼭 20개입니다.
    const int Daily_Count = 20;

    public List<DailyItem> List_DailyItem = new List<DailyItem>();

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
        JsonManager.Load(this, FileName, Create_DailyData);
    }

    public void Save_Json_Daily()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_DailyData()
    {
        // 1 ~ 20일차의 보상 종류와 기준 값
        int[] items = { 1, 3, 2, 4, 1, 3, 2, 4, 1, 1, 3, 2, 4, 1, 3, 2, 4, 1, 2, 1 };
        int[] values = { 50, 100, 30, 1, 100, 200, 50, 2, 150, 300, 300, 80, 2, 200, 500, 100, 3, 250, 150, 500 };

        for (int i = 0; i < Daily_Count; i++)
        {
            List_DailyItem.Add(new DailyItem(10000 + i, items[i], 0, values[i], "0"));
        }
    }
}

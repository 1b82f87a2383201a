using System.Collections.Generic;
using UnityEngine;

/*  Special Daily Data
 *  처음 시작한 뒤 7일 동안의 스페셜 출석입니다. 하루에 한 칸씩 차례로 받고, 보상은 우편(PostDataJson의 같은 번호)으로 옵니다.
 *  번호 1010 ~ 1016 = 1 ~ 7일차
 *  sdaily_item : 1 루비, 2 황금뼈, 5 3배 버프 3종
 *  sdaily_num  : 받는 양 (1010은 버프 시간, 초)
 *  sdaily_get  : 0 안 받음, 1 받음
 *  sdaily_time : "0" 안 받음, 그 밖에는 받은 서버 시간 (DateTime.ToString)
 *  처음 실행하면 기본 보상으로 만들어 SpecialDailyData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class SpecialDailyDataJson : MonoBehaviour
{
    public static SpecialDailyDataJson instance;

    const string FileName = "SpecialDailyData.json";

    public List<SpecialDailyItem> List_Special_DailyItem = new List<SpecialDailyItem>();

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
        JsonManager.Load(this, FileName, Create_SpecialDailyData);
    }

    public void Save_Json_Special_Daily()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_SpecialDailyData()
    {
        // 번호, 종류, 받음, 양, 받은 시간 (우편 틀 1010 ~ 1016과 같은 보상)
        List_Special_DailyItem.Add(new SpecialDailyItem(1010, 5, 0, 10800, "0"));    // 3배 버프 3종 3시간
        List_Special_DailyItem.Add(new SpecialDailyItem(1011, 1, 0, 100, "0"));      // 루비 100
        List_Special_DailyItem.Add(new SpecialDailyItem(1012, 2, 0, 50, "0"));       // 황금뼈 50
        List_Special_DailyItem.Add(new SpecialDailyItem(1013, 1, 0, 200, "0"));      // 루비 200
        List_Special_DailyItem.Add(new SpecialDailyItem(1014, 2, 0, 100, "0"));      // 황금뼈 100
        List_Special_DailyItem.Add(new SpecialDailyItem(1015, 1, 0, 300, "0"));      // 루비 300
        List_Special_DailyItem.Add(new SpecialDailyItem(1016, 1, 0, 500, "0"));      // 루비 500
    }
}

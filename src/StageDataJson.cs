using BackEnd;
using LitJson;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/*  Stage Data
 *  뒤끝 서버의 StageData 차트(스테이지별 몬스터 공격력, 체력)를 받아서
 *  100 스테이지 단위의 리스트 10개에 나눠 담습니다.
 *  타이틀 씬에서 만들어져 씬이 바뀌어도 유지됩니다.
 */

public class StageDataJson : MonoBehaviour
{
    public static StageDataJson instance;

    const string ChartName = "StageData";

    // 1 ~ 100 스테이지는 List_100_Stage, 101 ~ 200 스테이지는 List_200_Stage ... 순서대로
    // 1000 스테이지를 넘는 줄이 있다면 모두 List_1000_Stage 뒤에 붙습니다.
    public List<StageData> List_100_Stage = new List<StageData>();
    public List<StageData> List_200_Stage = new List<StageData>();
    public List<StageData> List_300_Stage = new List<StageData>();
    public List<StageData> List_400_Stage = new List<StageData>();
    public List<StageData> List_500_Stage = new List<StageData>();
    public List<StageData> List_600_Stage = new List<StageData>();
    public List<StageData> List_700_Stage = new List<StageData>();
    public List<StageData> List_800_Stage = new List<StageData>();
    public List<StageData> List_900_Stage = new List<StageData>();
    public List<StageData> List_1000_Stage = new List<StageData>();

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

        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Reads the StageData chart from the server into the ten lists, then lets the title scene
    /// show Continue. On a server failure the status text says so and TitleComplete is not called.
    /// </summary>
    public void Get_Chart_StageData()
    {
        // 1. 차트 목록에서 StageData 차트 파일의 uuid 찾기
        BackendReturnObject bro = Backend.Chart.GetChartList();
        if (bro.IsSuccess() == false)
        {
            Debug.Log("GetChartList Failed : " + bro.ToString());
            TitleSceneScript.instance.statusText.text = "차트 목록을 불러오지 못했습니다\n잠시 후 다시 시도해 주세요";
            return;
        }

        string uuid = Find_Chart_Uuid(bro.GetReturnValuetoJSON(), ChartName);
        if (string.IsNullOrEmpty(uuid))
        {
            Debug.Log("Chart not found : " + ChartName);
            TitleSceneScript.instance.statusText.text = "스테이지 정보를 찾을 수 없습니다\n잠시 후 다시 시도해 주세요";
            return;
        }

        // 2. 차트 내용 (스테이지 한 줄씩, 값은 모두 문자열)
        bro = Backend.Chart.GetChartContents(uuid);
        if (bro.IsSuccess() == false)
        {
            Debug.Log("GetChartContents Failed : " + bro.ToString());
            TitleSceneScript.instance.statusText.text = "스테이지 정보를 불러오지 못했습니다\n잠시 후 다시 시도해 주세요";
            return;
        }

        JsonData rows = bro.GetReturnValuetoJSON()["rows"];
        List<StageData>[] lists = Stage_Lists();

        // 다시 불러올 때 중복되지 않도록 비웁니다.
        for (var i = 0; i < lists.Length; i++)
        {
            lists[i].Clear();
        }

        for (var i = 0; i < rows.Count; i++)
        {
            JsonData row = rows[i];

            int stage = int.Parse(row["stage"]["S"].ToString(), CultureInfo.InvariantCulture);
            double atk = double.Parse(row["atk"]["S"].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);
            double hp = double.Parse(row["hp"]["S"].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);

            if (stage < 1)
            {
                continue;
            }

            // 100 단위 구간: 1~100 -> 0, 101~200 -> 1 ... 1000 초과는 마지막 리스트
            int band = Mathf.Min((stage - 1) / 100, lists.Length - 1);
            lists[band].Add(new StageData(stage, atk, hp));
        }

        // GameManager는 List_N00_Stage[stage - (N-100) - 1]로 읽으므로 스테이지 순서를 맞춥니다.
        for (var i = 0; i < lists.Length; i++)
        {
            lists[i].Sort((a, b) => a.stage.CompareTo(b.stage));
        }

        Debug.Log("StageData Loaded : " + rows.Count);
        TitleSceneScript.instance.TitleComplete();
    }

    List<StageData>[] Stage_Lists()
    {
        return new List<StageData>[]
        {
            List_100_Stage, List_200_Stage, List_300_Stage, List_400_Stage, List_500_Stage,
            List_600_Stage, List_700_Stage, List_800_Stage, List_900_Stage, List_1000_Stage
        };
    }

    // {"rows":[{"chartName":{"S":"..."},"selectedChartFile":{"M":{"uuid":{"S":"..."}}}}, ...]}
    string Find_Chart_Uuid(JsonData json, string chartName)
    {
        JsonData rows = json["rows"];
        for (var i = 0; i < rows.Count; i++)
        {
            JsonData row = rows[i];
            if (row["chartName"]["S"].ToString() == chartName)
            {
                return row["selectedChartFile"]["M"]["uuid"]["S"].ToString();
            }
        }
        return null;
    }
}

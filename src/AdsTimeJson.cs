using System.Collections.Generic;
using UnityEngine;

/*  Ads Time
 *  상점의 무료 광고 상품이 마지막으로 시청된 시간을 가지고 있습니다.
 *  0 : 무료 루비(130000), 1 : 무료 골드(140000), 2 : 무료 열쇠(140001)
 *  처음 실행하면 세 광고 모두 본 적 없음(빈 문자열)으로 만들어 AdsTime.json에 저장합니다.
 */

public class AdsTimeJson : MonoBehaviour
{
    public static AdsTimeJson instance;

    const string FileName = "AdsTime.json";

    public List<AdsCooltime> List_AdsCooltime = new List<AdsCooltime>();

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

    public void Check_Json()
    {
        JsonManager.Load(this, FileName, Create_AdsTime);
    }

    public void SaveAdsTimeJson()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_AdsTime()
    {
        List_AdsCooltime.Add(new AdsCooltime(130000, string.Empty));    // 무료 루비
        List_AdsCooltime.Add(new AdsCooltime(140000, string.Empty));    // 무료 골드
        List_AdsCooltime.Add(new AdsCooltime(140001, string.Empty));    // 무료 열쇠
    }
}

using UnityEngine;

/// <summary>
/// One rewarded-ad slot of the shop: when its ad was last watched. ads_cooltime is the server's
/// utcTime text of that moment, or an empty string (never null) when the ad was never watched.
/// </summary>
public class AdsCooltime
{
    public int index;               //광고 상품 번호 (130000 루비, 140000 골드, 140001 열쇠)
    public string ads_cooltime;     //마지막으로 광고를 본 서버 시간 (없으면 빈 문자열)

    public AdsCooltime()
    {
        index = 0;
        ads_cooltime = string.Empty;
    }

    public AdsCooltime(int id, string cooltime)
    {
        index = id;
        ads_cooltime = cooltime;
    }
}

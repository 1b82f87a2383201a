/*
 * Popup that describes one of three ad-reward buffs and, on confirm, asks ADX to show the reward
 * ad for that buff, then closes through ExitManager. Insert_AdsData must be called first, because
 * it records the buff type that ViewAds switches on.
 */
using UnityEngine;

public class UI_AdsBuff : MonoBehaviour
{
    public UnityEngine.UI.Text AdsContent;

    /// <summary>
    /// Defaults to 0, so ViewAds without a prior Insert_AdsData requests the case 0 ad.
    /// </summary>
    int buffType;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void Insert_AdsData(int type)
    {
        buffType = type;

        // Types outside 0–2 leave the text unchanged and later request no ad.
        switch(type)
        {
            case 0:
                AdsContent.text = "광고를 보시면\n속도 2배 버프를 30분간 드립니다";
                break;
            case 1:
                AdsContent.text = "광고를 보시면\n공격력 2배 버프를 30분간 드립니다";
                break;
            case 2:
                AdsContent.text = "광고를 보시면\n골드 2배 버프를 30분간 드립니다";
                break;
        }
    }

    public void ViewAds()
    {
        switch(buffType)
        {
            case 0:
                ADX.instance.ShowRewardAds(20000);
                break;
            case 1:
                ADX.instance.ShowRewardAds(20001);
                break;
            case 2:
                ADX.instance.ShowRewardAds(20002);
                break;
        }

        // Runs whether or not a case matched, so the popup always closes.
        ExitManager.instance.ClosePopup();
    }

    public void ClosePopup()
    {
        ExitManager.instance.ClosePopup();
    }
}

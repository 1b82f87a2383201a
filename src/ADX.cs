using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent singleton that shows rewarded ads and hands each paid reward to the receiver of its
/// code. Kept across scenes, since the dungeon scene shows ads too.
/// </summary>
public class ADX : MonoBehaviour
{
    public static ADX instance = null;

    // 광고 앱 ID, 보상형 광고 단위 ID
    private const string m_AppId = "ca-app-pub-0000000000000000~0000000000";
    private const string m_RewardAdUnitId = "ca-app-pub-0000000000000000/0000000000";

    private RewardBasedVideoAd m_RewardAd;

    // 보여 주는 광고의 보상 코드; m_WaitReward is true only between Show and its reward.
    private int m_RewardCode;
    private bool m_WaitReward;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);

        Initialize_Ads();
    }

    // 광고 초기화: the handlers are added once, by the kept instance only.
    private void Initialize_Ads()
    {
        MobileAds.Initialize(m_AppId);

        m_RewardAd = RewardBasedVideoAd.Instance;
        m_RewardAd.OnAdFailedToLoad += HandleRewardAdFailedToLoad;
        m_RewardAd.OnAdRewarded += HandleRewardAdRewarded;
        m_RewardAd.OnAdClosed += HandleRewardAdClosed;

        RequestRewardAd();
    }

    private void OnDestroy()
    {
        if (m_RewardAd != null)
        {
            m_RewardAd.OnAdFailedToLoad -= HandleRewardAdFailedToLoad;
            m_RewardAd.OnAdRewarded -= HandleRewardAdRewarded;
            m_RewardAd.OnAdClosed -= HandleRewardAdClosed;
            m_RewardAd = null;
        }
    }

    private void RequestRewardAd()
    {
        m_RewardAd.LoadAd(new AdRequest(), m_RewardAdUnitId);
    }

    /// <summary>
    /// Shows a rewarded ad for the code. The reward goes to the code's receiver only when the ad
    /// pays; with no ad ready, nothing happens.
    /// </summary>
    public void ShowRewardAds(int code)
    {
        // 준비된 광고가 없으면 다시 요청
        if (!m_RewardAd.IsLoaded())
        {
            RequestRewardAd();
        }

        if (m_RewardAd.IsLoaded())
        {
            m_RewardCode = code;
            m_WaitReward = true;
            m_RewardAd.Show();
        }
        else
        {
            Debug.Log("ADX: reward ad not ready, code " + code);
        }
    }

    private void HandleRewardAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("ADX: reward ad failed to load: " + args.Message);
    }

    // 광고 보상 지급. Ignored with no ad shown.
    private void HandleRewardAdRewarded(object sender, Reward args)
    {
        if (!m_WaitReward)
        {
            return;
        }

        m_WaitReward = false;
        Give_Reward(m_RewardCode);
    }

    // 광고가 닫히면 다음 광고를 미리 요청
    private void HandleRewardAdClosed(object sender, EventArgs args)
    {
        m_WaitReward = false;
        RequestRewardAd();
    }

    /// <summary>
    /// 20000 to 20002 are the x2 speed, attack and gold buffs for 30 minutes, 30 the ad rebirth,
    /// -1 the dungeon ad reward, 130000 the ad ruby and 140000 and 140001 the ad gold and key.
    /// Every known code also counts one "ViewAds" quest; an unknown code gives nothing.
    /// </summary>
    private void Give_Reward(int code)
    {
        switch (code)
        {
            // 광고 버프 (x2, 1800초)
            case 20000:
                BuffSystem.instance.Buy_Buff((int)eBuffType.eBuffType_Speed, 2, 1800);
                break;
            case 20001:
                BuffSystem.instance.Buy_Buff((int)eBuffType.eBuffType_Atk, 2, 1800);
                break;
            case 20002:
                BuffSystem.instance.Buy_Buff((int)eBuffType.eBuffType_Item, 2, 1800);
                break;
            // 광고 환생
            case 30:
                UI_Popup_Reset.instance.AdsComplete();
                break;
            // 던전 광고 보상
            case -1:
                Dungeon_Ads_Reward.instance.Open_AdsReward();
                break;
            // 상점 광고 루비
            case 130000:
                UI_ShopList.instance.Buy_Complete_03_Ruby(130000);
                break;
            // 상점 광고 골드, 열쇠
            case 140000:
            case 140001:
                UI_ShopList.instance.Buy_Complete_04_Item(code);
                break;
            default:
                Debug.Log("ADX: unknown reward code " + code);
                return;
        }

        // The quest list lives in the main scene only; in the dungeon scene it is gone.
        if (UI_Popup_Quest.instance != null)
        {
            UI_Popup_Quest.instance.Quest_Check("ViewAds", 1);
        }
    }
}

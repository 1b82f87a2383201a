// Stand-in for the Google Mobile Ads SDK's classic rewarded-video API (RewardBasedVideoAd, Reward,
// MobileAds), for running the game here: no ad network. LoadAd loads an ad at once; Show plays
// the loaded ad to the end (OnAdRewarded, OnAdClosed) and leaves nothing loaded; Show with nothing
// loaded does nothing.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    /// <summary>What a rewarded ad pays: its type and amount, as set up for the ad unit.</summary>
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance = new RewardBasedVideoAd();

        internal static void Reset() => instance = new RewardBasedVideoAd();

        bool loaded;

        public static RewardBasedVideoAd Instance => instance;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

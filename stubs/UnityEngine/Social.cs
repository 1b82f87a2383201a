// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): a plain
// stand-in for running the game here. Social forwards every call to Social.Active, which is the
// Play Games stand-in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>The platform the calls go to: the Play Games one of this process.</summary>
        public static ISocialPlatform Active
        {
            get { return GooglePlayGames.PlayGamesPlatform.Instance; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void Authenticate(ILocalUser user, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }

        string userName { get; }

        string id { get; }

        void Authenticate(Action<bool> callback);
    }
}

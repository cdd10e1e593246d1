// Stand-in for the Unity engine's Social API (UnityEngine.SocialPlatforms). Until a script sets
// Social.Active, it is Local: a platform that signs nobody in, prints each request with its values
// and answers false.
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void LoadAchievements(Action<IAchievement[]> callback);

        void ShowLeaderboardUI();

        void ShowAchievementsUI();
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        protected virtual string Name => "Local";

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback) => Answer("sign-in request", callback);

        public void ReportScore(long score, string board, Action<bool> callback) => Answer("score " + score + " to " + board, callback);

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Answer("progress " + progress.ToString(CultureInfo.InvariantCulture) + " on " + achievementID, callback);

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            Debug.Log(Name + ": achievements asked for, none loaded");
            callback(new IAchievement[0]);
        }

        public void ShowLeaderboardUI() => Answer("leaderboard UI", null);

        public void ShowAchievementsUI() => Answer("achievements UI", null);

        /// <summary>
        /// Every request here is answered false and Authenticate signs nobody in. Unity's own Local
        /// platform signs a local user in and answers its score and progress reports with true.
        /// </summary>
        private void Answer(string request, Action<bool> callback)
        {
            Debug.Log(Name + ": " + request + ", answered false");
            callback?.Invoke(false);
        }
    }
}

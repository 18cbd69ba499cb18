// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (ISocialPlatform, ILocalUser):
// the Social API the game calls, handed on to the active platform (SDK stand-in; not Unity's code).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform s_Active;

        // Unset, the Play Games stand-in answers (it is the only platform here).
        public static ISocialPlatform Active
        {
            get
            {
                if (s_Active == null)
                {
                    s_Active = GooglePlayGames.PlayGamesPlatform.Instance;
                }
                return s_Active;
            }
            set { s_Active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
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

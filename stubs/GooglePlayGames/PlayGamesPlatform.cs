// Stand-in for Google Play Games' Unity plugin (GooglePlayGames, GooglePlayGames.BasicApi): a local
// sign-in that always succeeds and records achievements and UI calls (SDK stand-in; not Google's code).
using System;
using System.Collections.Generic;
using SdkStandIn;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        internal bool SavedGamesEnabled;

        public class Builder
        {
            private bool m_SavedGames;

            public Builder EnableSavedGames()
            {
                m_SavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
                config.SavedGamesEnabled = m_SavedGames;
                return config;
            }
        }
    }

    public enum DataSource
    {
        ReadCacheOrNetwork
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        // The stand-in's one local player.
        public const string LocalId = "g100000000000001";

        public string id
        {
            get { return authenticated ? LocalId : string.Empty; }
        }

        public bool authenticated { get; internal set; }

        /// <summary>
        /// Sign-in never fails in this stub: it marks the local player authenticated and reports
        /// success, with no contact with Google Play Games services, unlike the plugin, where
        /// sign-in can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("[play games] signed in as " + LocalId);
            NextFrame.Run(() => callback(true));
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform s_Instance;
        private static PlayGamesClientConfiguration s_Config = new PlayGamesClientConfiguration();

        // Stand-in: what the game reported, e.g. "achievement ID 100", "show achievements",
        // "show leaderboards". Tests read and clear it.
        public static readonly List<string> Reported = new List<string>();

        // Stand-in: the folder cloud saves are kept in (persistentDataPath/cloud/<name>).
        public static string CloudFolder
        {
            get { return System.IO.Path.Combine(Application.persistentDataPath, "cloud"); }
        }

        private readonly PlayGamesLocalUser m_User = new PlayGamesLocalUser();
        private readonly CloudSaveClient m_SavedGame;

        private PlayGamesPlatform()
        {
            m_SavedGame = new CloudSaveClient(m_User);
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new PlayGamesPlatform();
                }
                return s_Instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            s_Config = config;
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser
        {
            get { return m_User; }
        }

        // Null unless the configuration enabled saved games, as the plugin's.
        public ISavedGameClient SavedGame
        {
            get { return s_Config.SavedGamesEnabled ? m_SavedGame : null; }
        }

        /// <summary>
        /// Only clears the local flag. After this, ReportProgress reports false and every
        /// saved-game call answers AuthenticationError.
        /// </summary>
        public void SignOut()
        {
            m_User.authenticated = false;
            Debug.Log("[play games] signed out");
        }

        /// <summary>
        /// The result depends only on being signed in and having a non-empty ID. The entry is added
        /// to Reported even when the callback gets false.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = m_User.authenticated && !string.IsNullOrEmpty(achievementID);
            Reported.Add("achievement " + achievementID + " " + progress);
            Debug.Log("[play games] achievement " + achievementID + " " + progress);
            NextFrame.Run(() => callback(ok));
        }

        /// <summary>
        /// No UI is shown in this stub; the call is only recorded and logged, unlike the plugin,
        /// which opens Google's achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Reported.Add("show achievements");
            Debug.Log("[play games] show achievements");
        }

        public void ShowLeaderboardUI()
        {
            Reported.Add("show leaderboards");
            Debug.Log("[play games] show leaderboards");
        }
    }
}

// Stand-in for the Google Play Games plug-in's platform (GooglePlayGames.PlayGamesPlatform and
// its local user): Unity's Social API backed by a player account on this machine. Sign-in answers
// on the next frame as the local player unless the host makes it fail; achievement progress,
// scores and the opened Play Games screens are recorded in public lists the host can print.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public const string LocalPlayerId = "local-player";
        public const string LocalPlayerName = "Local Player";

        /// <summary>Host hook: when true, every sign-in attempt fails.</summary>
        public static bool SignInFails;

        /// <summary>Achievement progress reported: (achievement id, percent).</summary>
        public static readonly List<KeyValuePair<string, double>> ReportedProgress = new List<KeyValuePair<string, double>>();
        /// <summary>Scores reported: (leaderboard id, score).</summary>
        public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();
        /// <summary>Play Games screens opened: "achievements", "leaderboard" or "leaderboard:ID".</summary>
        public static readonly List<string> ShownScreens = new List<string>();

        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled { get; set; }

        PlayGamesClientConfiguration config;
        readonly PlayGamesLocalUser user;
        readonly RealTimeMultiplayerClient realTime = new RealTimeMultiplayerClient();

        PlayGamesPlatform(PlayGamesClientConfiguration config)
        {
            this.config = config ?? new PlayGamesClientConfiguration.Builder().Build();
            user = new PlayGamesLocalUser();
        }

        /// <summary>The platform; made with the default configuration if InitializeInstance was not called.</summary>
        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform(null);
                return instance;
            }
        }

        /// <summary>Sets the configuration (the invitation delegate) the platform uses.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance.config = configuration ?? new PlayGamesClientConfiguration.Builder().Build();
        }

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            DebugLog("activated");
            return Instance;
        }

        internal static void DebugLog(string text)
        {
            if (DebugLogEnabled && Engine.Log != null) Engine.Log("Play Games: " + text);
        }

        internal PlayGamesClientConfiguration Configuration { get { return config; } }

        public ILocalUser localUser { get { return user; } }

        public RealTimeMultiplayerClient RealTime { get { return realTime; } }

        public void SignOut()
        {
            user.SignOut();
            DebugLog("signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            ReportedProgress.Add(new KeyValuePair<string, double>(achievementID, progress));
            DebugLog("progress " + achievementID + " " + progress);
            Answer(callback, true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            ReportedScores.Add(new KeyValuePair<string, long>(board, score));
            DebugLog("score " + board + " " + score);
            Answer(callback, true);
        }

        public void ShowAchievementsUI() { ShownScreens.Add("achievements"); }

        public void ShowLeaderboardUI() { ShownScreens.Add("leaderboard"); }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            ShownScreens.Add(leaderboardId == null ? "leaderboard" : "leaderboard:" + leaderboardId);
        }

        static void Answer(Action<bool> callback, bool result)
        {
            if (callback != null) Engine.Post(() => callback(result));
        }
    }

    /// <summary>The player signed in on this device.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        bool signedIn;

        public bool authenticated { get { return signedIn; } }
        public string id { get { return signedIn ? PlayGamesPlatform.LocalPlayerId : string.Empty; } }
        public string userName { get { return signedIn ? PlayGamesPlatform.LocalPlayerName : string.Empty; } }

        /// <summary>Signs in; the answer comes on the next frame.</summary>
        public void Authenticate(Action<bool> callback)
        {
            Engine.Post(() =>
            {
                signedIn = !PlayGamesPlatform.SignInFails;
                PlayGamesPlatform.DebugLog(signedIn ? "signed in as " + PlayGamesPlatform.LocalPlayerName : "sign-in failed");
                if (callback != null) callback(signedIn);
            });
        }

        internal void SignOut() { signedIn = false; }
    }
}

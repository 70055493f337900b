// Stand-in for the Play Games plug-in (sign-in and achievements). No Play Games service is
// reached: the local user signs in at once and achievement progress is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        /// <summary>Stand-in only: the progress reported for each achievement.</summary>
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

        /// <summary>Makes the platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance ??= new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI() => Console.WriteLine("[achievements] " +
            (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Select(a => $"{a.Key} {a.Value}%"))));
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

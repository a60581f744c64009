// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the sign-in
// and leaderboard service. The local user's authentication succeeds; reported scores and
// achievement progress are kept in memory, and the UIs print what was kept. Not the real service.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        static LocalUser user = new LocalUser();
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        internal static void Reset()
        {
            user = new LocalUser();
            scores.Clear();
            achievements.Clear();
        }

        /// <summary>Keeps the score; fails while the local user is not signed in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = score;
            callback(user.authenticated);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            if (user.authenticated) achievements[achievement] = progress;
            callback(user.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboard:");
            foreach (KeyValuePair<string, long> s in scores) Console.WriteLine("  " + s.Key + ": " + s.Value);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("achievements:");
            foreach (KeyValuePair<string, double> a in achievements) Console.WriteLine("  " + a.Key + ": " + a.Value + "%");
        }
    }
}

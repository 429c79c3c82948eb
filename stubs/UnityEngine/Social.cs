// Stand-in for the sign-in service behind Unity's Social API (not Unity's or the service's code):
// the local player signs in at once, and what is reported is kept and printed. Also the empty
// UnityEngine.Purchasing and UnityEngine.Advertisements namespaces, for Unity's in-app purchase
// and ads packages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("Signed in");
            callback(true);
        }
    }

    public static class Social
    {
        private static readonly HashSet<string> achievements = new HashSet<string>();
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            achievements.Add(achievementID);
            Console.WriteLine("Achievement " + achievementID + ": " + percent + "%");
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Console.WriteLine("Leaderboard " + board + ": " + score);
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
        }

        public static void ShowLeaderboardUI()
        {
            foreach (var board in scores)
            {
                Console.WriteLine("Leaderboard " + board.Key + ": " + board.Value);
            }
            if (scores.Count == 0)
            {
                Console.WriteLine("Leaderboard: no score");
            }
        }
    }
}

namespace UnityEngine.Purchasing
{
}

namespace UnityEngine.Advertisements
{
}

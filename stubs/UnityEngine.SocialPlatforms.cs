// Stand-in for the phone's play services behind Unity's Social API (UnityEngine.Social and
// UnityEngine.SocialPlatforms): not the service, a local one. Authenticate signs in a local player;
// once signed in, reported achievement progress and leaderboard scores are kept in memory, and the
// achievements and leaderboard screens print what is kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        private static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        /// <summary>The progress reported for each achievement id.</summary>
        public static IReadOnlyDictionary<string, double> Achievements => progress;

        /// <summary>The scores reported to each leaderboard id, best first.</summary>
        public static IReadOnlyDictionary<string, List<long>> Leaderboards => scores;

        /// <summary>Refused (callback false) while no player is signed in.</summary>
        public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                progress[achievementID] = Math.Max(progressValue, progress.GetValueOrDefault(achievementID));
            }
            callback(localUser.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                List<long> list = scores.TryGetValue(board, out List<long> found) ? found : scores[board] = new List<long>();
                list.Add(score);
                list.Sort((a, b) => b.CompareTo(a));
            }
            callback(localUser.authenticated);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements: " + string.Join(", ",
                progress.Select(pair => pair.Key + " " + pair.Value.ToString("0", CultureInfo.InvariantCulture) + "%")));
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards: " + string.Join(", ",
                scores.Select(pair => pair.Key + " " + string.Join(" ", pair.Value))));
        }
    }
}

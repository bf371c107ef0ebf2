// Stand-in for the Play Games services plug-in (sign-in and leaderboard services; nothing leaves the machine).
// It keeps what was submitted in memory, raises the plug-in's events and prints "[games] ..." for each action.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    /// <summary>The plug-in's events, raised by PlayGameServices.</summary>
    public static class GPGManager
    {
        public static Action<string> authenticationSucceededEvent = delegate { };
        public static Action<string> authenticationFailedEvent = delegate { };
        public static Action userSignedOutEvent = delegate { };
        public static Action<string, string> submitScoreFailedEvent = delegate { };
        public static Action<string, Dictionary<string, object>> submitScoreSucceededEvent = delegate { };
        public static Action<string, string> unlockAchievementFailedEvent = delegate { };
        public static Action<string, bool> unlockAchievementSucceededEvent = delegate { };
        public static Action<string, string> incrementAchievementFailedEvent = delegate { };
        public static Action<string, bool> incrementAchievementSucceededEvent = delegate { };
    }

    /// <summary>Submissions before a sign-in fail, as the service's do.</summary>
    public static class PlayGameServices
    {
        const string notSignedIn = "not signed in";
        static bool signedIn;

        /// <summary>Best score per leaderboard.</summary>
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>Steps per incremental achievement; an unlocked one is listed with -1 when it has no steps.</summary>
        public static readonly Dictionary<string, int> achievements = new Dictionary<string, int>();

        public static void attemptSilentAuthentication()
        {
            // Sign-in always succeeds here at once, with no account or network involved; the
            // service's silent sign-in can fail, for example when no player has signed in before.
            signedIn = true;
            Console.WriteLine("[games] signed in silently");
            GPGManager.authenticationSucceededEvent("local player");
        }

        public static void submitScore(string leaderboardId, long score, string scoreTag)
        {
            if (!signedIn)
            {
                GPGManager.submitScoreFailedEvent(leaderboardId, notSignedIn);
                return;
            }
            scores[leaderboardId] = Math.Max(score, scores.TryGetValue(leaderboardId, out long best) ? best : 0);
            Console.WriteLine("[games] score " + score + " submitted to " + leaderboardId);
            GPGManager.submitScoreSucceededEvent(leaderboardId, new Dictionary<string, object> { { "leaderboardId", leaderboardId }, { "score", score }, { "best", scores[leaderboardId] } });
        }

        public static void incrementAchievement(string achievementId, int numSteps)
        {
            if (!signedIn)
            {
                GPGManager.incrementAchievementFailedEvent(achievementId, notSignedIn);
                return;
            }
            // No step total is known here, so steps never unlock an achievement and the success
            // event's flag is always false; on the service, reaching an achievement's total steps
            // unlocks it. An achievement already unlocked with -1 starts again from 0 here.
            achievements[achievementId] = Math.Max(0, achievements.TryGetValue(achievementId, out int steps) ? steps : 0) + numSteps;
            Console.WriteLine("[games] achievement " + achievementId + " at " + achievements[achievementId] + " steps");
            GPGManager.incrementAchievementSucceededEvent(achievementId, false);
        }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            if (!signedIn)
            {
                GPGManager.unlockAchievementFailedEvent(achievementId, notSignedIn);
                return;
            }
            bool newlyUnlocked = !achievements.ContainsKey(achievementId);
            if (newlyUnlocked) achievements[achievementId] = -1;
            Console.WriteLine("[games] achievement " + achievementId + " unlocked");
            GPGManager.unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
        }

        public static void showLeaderboard(string leaderboardId)
        {
            Console.WriteLine("[games] leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out long best) ? "best " + best : "no score"));
        }

        public static void showAchievements()
        {
            Console.WriteLine("[games] achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Select(a => a.Key + (a.Value < 0 ? " unlocked" : " " + a.Value + " steps")))));
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            Console.WriteLine(obj is Dictionary<string, object> dictionary ? string.Join(", ", dictionary.Select(pair => pair.Key + ": " + pair.Value)) : "" + obj);
        }
    }
}

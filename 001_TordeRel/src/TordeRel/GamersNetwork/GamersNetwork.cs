/*
 * Sends leaderboard scores and opens the achievements screen through Unity's Social API, adding
 * only a warning log when a score report fails.
 */
using UnityEngine;

namespace TordeRel.GamersNetwork
{
    /// <summary>
    /// Reaches the platform's games service through Unity's Social API.
    /// </summary>
    public static class GamersNetwork
    {
        public static void ReportLeaderboardScore(string id, long score)
        {
            Social.ReportScore(score, id, success =>
            {
                // The callback captures score and id, so the warning names the report that failed.
                if (!success)
                {
                    Debug.LogWarning($"Reporting score {score} to leaderboard {id} failed");
                }
            });
        }

        public static void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }
    }
}

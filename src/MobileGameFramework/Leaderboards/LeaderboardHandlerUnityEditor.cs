/*
 * Leaderboard handler used in the editor: Init does nothing, and the other calls only write to the
 * Unity console what they would have done.
 */
using UnityEngine;

namespace MobileGameFramework.Leaderboards
{
    public class LeaderboardHandlerUnityEditor : ILeaderboardHandler
    {
        /// <summary>
        /// Empty, so the usesAchievements flag has no effect here.
        /// </summary>
        public void Init(bool usesAchievements)
        {
        }

        public void SubmitScore(string leaderboardID, long score)
        {
            Debug.Log("SubmitScore " + score + " to leaderboard: " + leaderboardID);
        }

        public void ShowLeaderboard(string leaderboardID)
        {
            Debug.Log("ShowLeaderboard " + leaderboardID + " (Leaderboard UI not available in editor)");
        }

        public void ShowLeaderboards()
        {
            Debug.Log("Leaderboard UI not available in editor");
        }
    }
}

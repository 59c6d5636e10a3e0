/*
 * Opens Game Center leaderboard screens through native functions linked into the iOS player under
 * "__Internal". Init and SubmitScore are inherited unchanged from the Unity Social handler.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace MobileGameFramework.Leaderboards
{
    public class LeaderboardHandlerAppleGameCenter : LeaderboardHandlerUnitySocial
    {
        [DllImport("__Internal")]
        private static extern void _showLeaderboards();

        [DllImport("__Internal")]
        private static extern void _showLeaderboard(string leaderboardID);

        public override void ShowLeaderboards()
        {
            _showLeaderboards();
        }

        public override void ShowLeaderboard(string leaderboardID)
        {
            _showLeaderboard(leaderboardID);
        }
    }
}

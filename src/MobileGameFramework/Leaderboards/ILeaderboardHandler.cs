namespace MobileGameFramework.Leaderboards
{
    public interface ILeaderboardHandler
    {
        /// <summary>
        /// Scores are longs. Init is told whether achievements are in use.
        /// </summary>
        void Init(bool usesAchievements);
        void SubmitScore(string leaderboardID, long score);
        void ShowLeaderboard(string leaderboardID);
        void ShowLeaderboards();
    }
}

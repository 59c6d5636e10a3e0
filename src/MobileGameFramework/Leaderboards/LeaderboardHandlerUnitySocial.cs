/*
 * Routes leaderboard calls through Unity's Social API. Init makes Google Play Games the active
 * platform and starts sign-in, and the sign-in callback records the result in userAuthenticated.
 * Scores go to Social.ReportScore, with a warning on failure, and both show methods open the same
 * general leaderboard screen.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace MobileGameFramework.Leaderboards
{
    public class LeaderboardHandlerUnitySocial : ILeaderboardHandler
    {
        /// <summary>
        /// Set by the first successful sign-in and never cleared afterwards; subclasses reach it
        /// through OnAuthenticationFinished.
        /// </summary>
        protected bool userAuthenticated = false;

        public virtual void Init(bool usesAchievements)
        {
            // When achievements are in use, this method does nothing at all: no platform
            // activation and no sign-in.
            if (!usesAchievements)
            {
                // activates google_play_games in the social module
                Social.Active = PlayGamesPlatform.Instance;
                PlayGamesPlatform.Activate();

                Social.localUser.Authenticate(OnAuthenticationFinished);
            }
        }

        protected virtual void OnAuthenticationFinished(bool success)
        {
            // After one success, later callbacks return here, so a later failure cannot reset the
            // flag.
            if (userAuthenticated)
            {
                return;
            }
            if (success)
            {
                userAuthenticated = true;
            }
            else
            {
                Debug.LogWarning("Failed to authenticate");
                userAuthenticated = false;
            }
        }

        public virtual void SubmitScore(string leaderboardID, long score)
        {
            Social.ReportScore(score, leaderboardID, OnSubmitScoreFinished);
        }

        protected virtual void OnSubmitScoreFinished(bool success)
        {
            if (!success)
            {
                Debug.LogWarning("Failed to submit score");
            }
        }

        public virtual void ShowLeaderboard(string leaderboardID)
        {
            // The id is not passed on; Social.ShowLeaderboardUI opens the platform's overall
            // leaderboard view.
            Social.ShowLeaderboardUI();
        }

        public virtual void ShowLeaderboards()
        {
            Social.ShowLeaderboardUI();
        }
    }
}

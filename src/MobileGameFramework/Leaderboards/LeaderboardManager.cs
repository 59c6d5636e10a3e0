/*
 * Maps game-wide leaderboard ids to the running platform's store ids and forwards score and
 * display requests to one platform handler. Init fills a platform-to-factory table, builds the
 * handler for CurrentPlatform.instance.platform, translates the configuration's ids, and only then
 * initialises the handler. SubmitScore and ShowLeaderboard check both the game id and its
 * translated id before forwarding, while ShowLeaderboards forwards directly. Init must run before
 * any other call, because the id table and the handler are null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MobileGameFramework.Leaderboards
{
    public class LeaderboardManager
    {
        /// <summary>
        /// Platform key to handler factory. A new table is made on each Init, so a second Init
        /// replaces the handler instead of failing on duplicate keys.
        /// </summary>
        Dictionary<string, Func<ILeaderboardHandler>> handler;

        LeaderboardConfiguration configuration;
        ILeaderboardHandler leaderboardHandler;

        /// <summary>
        /// Game-wide id to the id for the running platform only; the other platforms' ids are not
        /// kept.
        /// </summary>
        Dictionary<string, string> leaderboardIDs;

        private LeaderboardManager() { }
        private static readonly LeaderboardManager _instance = new LeaderboardManager();
        public static LeaderboardManager instance
        {
            get
            {
                return _instance;
            }
        }

        public void Init(LeaderboardConfiguration configuration, bool usesAchievements)
        {
            this.configuration = configuration;

            handler = new Dictionary<string, Func<ILeaderboardHandler>>();
            handler.Add(CurrentPlatform.IOS, HandlerCreator<LeaderboardHandlerAppleGameCenter>.Create);
            handler.Add(CurrentPlatform.ANDROID, HandlerCreator<LeaderboardHandlerGooglePlay>.Create);
            handler.Add(CurrentPlatform.FIREOS, HandlerCreator<LeaderboardHandlerAmazonGameCircle>.Create);
            handler.Add(CurrentPlatform.EDITOR, HandlerCreator<LeaderboardHandlerUnityEditor>.Create);

            // A platform string with no entry here makes the indexer throw KeyNotFoundException.
            leaderboardHandler = handler[CurrentPlatform.instance.platform].Invoke();
            // Reads this.configuration, which is why that field is assigned first.
            SetupLeaderboardIDs();
            leaderboardHandler.Init(usesAchievements);
        }

        void SetupLeaderboardIDs ()
        {
            leaderboardIDs = new Dictionary<string, string>();
            // Scratch table reused for every entry. It is cleared at the end of each pass, so the
            // four Adds do not hit duplicate keys on the next entry.
            Dictionary<string, string> PlatformIDs = new Dictionary<string, string>();
            foreach (LeaderboardData leaderboard in configuration.leaderboardData)
            {
                PlatformIDs.Add(CurrentPlatform.IOS, leaderboard.idApple);
                PlatformIDs.Add(CurrentPlatform.ANDROID, leaderboard.idGoogle);
                PlatformIDs.Add(CurrentPlatform.FIREOS, leaderboard.idAmazon);
                // The editor takes the Apple id.
                PlatformIDs.Add(CurrentPlatform.EDITOR, leaderboard.idApple);

                // Example: on ANDROID, an entry with id "highscore" and idGoogle "abc" stores
                // "highscore" -> "abc". Two entries with the same id make Add throw
                // ArgumentException.
                leaderboardIDs.Add(leaderboard.id, PlatformIDs[CurrentPlatform.instance.platform]);
                PlatformIDs.Clear();
            }
        }

        public void SubmitScore (string leaderboardID, long score)
        {
            // Logs only whether the id is known; the check that decides comes next.
            Debug.Log("leaderboardIDs: " + leaderboardIDs.ContainsKey(leaderboardID));
            if (!leaderboardIDs.ContainsKey(leaderboardID))
            {
                throw new ArgumentException("leaderboardID \"" + leaderboardID + "\" not found. Check LeaderboardConfiguration.", "leaderboardID");
            }

            // Zero is accepted; only negative scores are rejected.
            if (score < 0)
            {
                throw new ArgumentException("score must be greater or equals 0", "score");
            }

            // An id that is present in the configuration but left empty for this platform is
            // reported apart from an unknown id.
            if (leaderboardIDs[leaderboardID] == string.Empty)
            {
                throw new MissingValueInConfigurationException("leaderboardID \"" + leaderboardID + "\" for platform \"" + CurrentPlatform.instance.platform + "\" not found in LeaderboardConfiguration");
            }

            leaderboardHandler.SubmitScore(leaderboardIDs[leaderboardID], score);
        }

        public void ShowLeaderboards()
        {
            leaderboardHandler.ShowLeaderboards();
        }

        public void ShowLeaderboard(string leaderboardID)
        {
            // Same two checks as SubmitScore, without the score rule.
            if (!leaderboardIDs.ContainsKey(leaderboardID))
            {
                throw new ArgumentException("leaderboardID \"" + leaderboardID + "\" not found. Check LeaderboardConfiguration.", "leaderboardID");
            }

            if (leaderboardIDs[leaderboardID] == string.Empty)
            {
                throw new MissingValueInConfigurationException("leaderboardID \"" + leaderboardID + "\" for platform \"" + CurrentPlatform.instance.platform + "\" not found in LeaderboardConfiguration");
            }
            leaderboardHandler.ShowLeaderboard(leaderboardIDs[leaderboardID]);
        }
    }
}

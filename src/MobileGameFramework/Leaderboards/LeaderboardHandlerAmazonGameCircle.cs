/*
 * Makes Amazon GameCircle the active Unity Social platform and signs the user in unless
 * achievements are in use; all other leaderboard calls are inherited.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace MobileGameFramework.Leaderboards
{
    public class LeaderboardHandlerAmazonGameCircle : LeaderboardHandlerUnitySocial
    {
        public override void Init(bool usesAchievements)
        {
            Social.Active = GameCircleSocial.Instance;
            if (!usesAchievements)
                Social.localUser.Authenticate(OnAuthenticationFinished);
        }
    }
}

/*
 * Google Play leaderboards, with every behaviour inherited unchanged from the Unity Social
 * handler.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace MobileGameFramework.Leaderboards
{
    public class LeaderboardHandlerGooglePlay : LeaderboardHandlerUnitySocial
    {
    }
}

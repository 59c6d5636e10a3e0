/*
 * Inspector data for leaderboards: each entry pairs one game-wide id with its identifier in each
 * of three stores.
 */
using UnityEngine;
using System;

namespace MobileGameFramework.Leaderboards
{
    public class LeaderboardConfiguration : MonoBehaviour
    {
        public LeaderboardData[] leaderboardData;
    }

    [Serializable]
    public class LeaderboardData
    {
        public string id;
        public string idApple;
        public string idGoogle;
        public string idAmazon;
    }
}

// Stand-in for the Google Play Games plugin's PlayGamesPlatform: Google Play as a social platform (a
// SignInService: every defined achievement is listed, a non-incremental one with a NaN percentage until
// completed) with its saved games kept in memory.
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : SignInService
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static bool DebugLogEnabled { get; set; }

		internal readonly Dictionary<string, SavedGameMetadata> savedGames = new Dictionary<string, SavedGameMetadata>();

		PlayGamesPlatform() : base("Google Play Games", true, true)
		{
			SavedGame = new SavedGameClient(this);
		}

		public ISavedGameClient SavedGame { get; private set; }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}
	}
}

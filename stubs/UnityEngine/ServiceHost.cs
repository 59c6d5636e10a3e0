// Host controls of the service stand-ins (not part of the engine): the servers' data and the user's answers in
// the services' dialogs, set by the example's scenes and the tests.
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class ServiceHost
	{
		public static SignInService GameCenter { get { return Social.gameCenter; } }
		public static SignInService GooglePlay { get { return GooglePlayGames.PlayGamesPlatform.Instance; } }
		public static SignInService GameCircle { get { return GameCircleSocial.Instance; } }

		public static bool acceptPayments;
		public static bool adsWatchedToEnd = true;
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> analyticsEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void Reset()
		{
			GameCenter.Reset();
			GooglePlay.Reset();
			GameCircle.Reset();
			Social.Active = GameCenter;
			GooglePlayGames.PlayGamesPlatform.Instance.savedGames.Clear();
			AGSWhispersyncClient.gameData.strings.Clear();
			Purchasing.UnityPurchasing.owned.Clear();
			acceptPayments = false;
			adsWatchedToEnd = true;
			analyticsEvents.Clear();
			Advertisements.Advertisement.isInitialized = false;
			ChartboostSDK.Chartboost.cached.Clear();
		}
	}
}

/*
 * Scene component for analytics setup: the chosen provider plus a GameAnalytics object and
 * per-platform key pairs. AnalyticsManager registers a handler for UnityAnalytics only, and that
 * handler ignores this configuration.
 */
using UnityEngine;
using MobileGameFramework.Analytics;

namespace MobileGameFramework.Analytics
{
	[System.Serializable]
	public class AnalyticsProvider 
	{
		public enum ServiceProvider {UnityAnalytics, GameAnalytics};
	}

	[System.Serializable]
	public class GameAnalyticsKeys
	{
		public string gameKey;
		public string secretKey;
	}

	public class AnalyticsConfiguration : MonoBehaviour
	{
		public AnalyticsProvider.ServiceProvider serviceProvider; 

		[Header("Game Analytics Configurations")]
		public GameObject gameAnalyticsObject;
		public GameAnalyticsKeys gameAnalyticsKeysIOS;
		public GameAnalyticsKeys gameAnalyticsKeysAndroid;
		public GameAnalyticsKeys gameAnalyticsKeysFireOS;
	}
}

// Scene "TestSuite": the framework's test screen, an MGFConfiguration with every service on and the
// data its checks expect, and the configured achievements as each sign-in service's server data.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MobileGameFramework;
using MobileGameFramework.Achievements;
using MobileGameFramework.Ads;
using MobileGameFramework.Analytics;
using MobileGameFramework.Leaderboards;
using MobileGameFramework.PlatformString;
using MobileGameFramework.Purchase;
using MobileGameFramework.SaveData;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Each sign-in service gets achievement1 and achievement2 under its own id before the rest
		/// is built; these ids match the configuration passed to Services below, while
		/// achievementBadData is defined on none of them.
		/// </summary>
		public static void TestSuite()
		{
			ServiceHost.GameCenter.DefineAchievement("com.example.game.achievement1", "Achievement 1", "Done 1", "Do 1", false);
			ServiceHost.GameCenter.DefineAchievement("com.example.game.achievement2", "Achievement 2", "Done 2", "Do 2", true);
			ServiceHost.GooglePlay.DefineAchievement("CgkIexample1", "Achievement 1", "Done 1", "Do 1", false);
			ServiceHost.GooglePlay.DefineAchievement("CgkIexample2", "Achievement 2", "Done 2", "Do 2", true);
			ServiceHost.GameCircle.DefineAchievement("amzn_achievement1", "Achievement 1", "Done 1", "Do 1", false);
			ServiceHost.GameCircle.DefineAchievement("amzn_achievement2", "Achievement 2", "Done 2", "Do 2", true);

			new GameObject("InfoText").AddComponent<Text>();
			new GameObject("StartTestsButton").AddComponent<Button>();

			// All ten check flags are switched on.
			TestSuite suite = new GameObject("TestSuite").AddComponent<TestSuite>();
			suite.currentPlatform = suite.saveData = suite.achievements = suite.leaderboards = suite.notifications = true;
			suite.platformString = suite.analytics = suite.purchase = suite.ads = suite.sharing = true;

			// Services runs after the TestSuite component exists, configured with just these three
			// achievements.
			Services(
				new AchievementConfigurationData { id = "achievement1", idApple = "com.example.game.achievement1", idGoogle = "CgkIexample1", idAmazon = "amzn_achievement1" },
				new AchievementConfigurationData { id = "achievement2", idApple = "com.example.game.achievement2", idGoogle = "CgkIexample2", idAmazon = "amzn_achievement2" },
				new AchievementConfigurationData { id = "achievementBadData", idApple = "", idGoogle = "", idAmazon = "" });
		}

		/// <summary>The services: an MGFConfiguration with every service on, configured with these achievements; the Game scene's too.</summary>
		internal static void Services(params AchievementConfigurationData[] achievements)
		{
			// Every scene that calls Services gets the same roots, differing only in achievements:
			// Game and the shop scenes pass GameAchievements(), TestSuite the three above. This
			// first root is a bare named object with no components.
			new GameObject("AmazonGameCircleManager");

			// The updater object is deactivated before UnityScriptUpdater is added to it, and
			// AdConfiguration receives it through scriptUpdater.
			GameObject scriptUpdater = new GameObject("UnityScriptUpdater");
			scriptUpdater.SetActive(false);
			scriptUpdater.AddComponent<UnityScriptUpdater>();

			// All configuration components share this one MGF object; MGFConfiguration is added
			// last, after each per-service configuration is filled in.
			GameObject mgf = new GameObject("MGF");
			mgf.AddComponent<AchievementConfiguration>().achievementData = achievements;
			mgf.AddComponent<LeaderboardConfiguration>().leaderboardData = new[] {
				new LeaderboardData { id = "leaderboard1", idApple = "com.example.game.leaderboard1", idGoogle = "CgkIexample3", idAmazon = "amzn_leaderboard1" },
				new LeaderboardData { id = "leaderboardBadData", idApple = "", idGoogle = "", idAmazon = "" },
			};
			mgf.AddComponent<PlatformStringConfiguration>().stringData = new[] {
				new PlatformStringData { id = "shareText", stringIOS = "Download from the App Store", stringAndroid = "Get it on Google Play", stringFireOS = "Available on Amazon" },
				new PlatformStringData { id = "storeURL", stringIOS = "https://apps.apple.com/app/id000000000", stringAndroid = "https://play.google.com/store/apps/details?id=com.example.game", stringFireOS = "amzn://apps/android?p=com.example.game" },
			};
			// The two own products are joined by ShopProducts(), one non-consumable per key of
			// CharacterInfo.ShopIDToPlayerPrefsKey plus the two bundles, so every scene built
			// through Services sells the same set.
			mgf.AddComponent<PurchaseConfiguration>().productConfigurations = new[] {
				new ProductConfiguration { id = "100coins", AppleAppStoreID = "com.example.game.100coins", GooglePlayID = "com.example.game.100coins", AmazonStoreID = "com.example.game.amzn.100coins", productType = ProductConfiguration.ProductType.Consumable },
				new ProductConfiguration { id = "noads", AppleAppStoreID = "com.example.game.noads", GooglePlayID = "com.example.game.noads", AmazonStoreID = "com.example.game.amzn.noads", productType = ProductConfiguration.ProductType.NonConsumable },
			}.Concat(ShopProducts()).ToArray();
			mgf.AddComponent<SaveDataConfiguration>().saveData = new[] {
				new SaveDataConfigurationPair { key = "levelProgress", defaultValue = "0" },
			};
			AdConfiguration ads = mgf.AddComponent<AdConfiguration>();
			ads.intersitialAd = new AdConfigurationData { iOSID = "1000001", androidID = "1000002", kindleFireID = "1000003" };
			ads.unskippableVideoAd = new AdConfigurationData { iOSID = "1000001", androidID = "1000002", kindleFireID = "1000003" };
			ads.scriptUpdater = scriptUpdater;
			mgf.AddComponent<AnalyticsConfiguration>().serviceProvider = AnalyticsProvider.ServiceProvider.UnityAnalytics;

			// Every service flag is switched on only after this component and all the other
			// configurations exist.
			MGFConfiguration configuration = mgf.AddComponent<MGFConfiguration>();
			configuration.IAP = configuration.CloudSave = configuration.Achievements = configuration.Leaderboards = true;
			configuration.Ads = configuration.Sharing = configuration.Notifications = configuration.Analytics = true;
		}
	}
}

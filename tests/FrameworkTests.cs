using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MobileGameFramework;
using MobileGameFramework.Purchase;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The framework as MGFConfiguration joins it in the TestSuite scene, on each platform.
/// </summary>
public class FrameworkTests
{
	/// <summary>
	/// Runs the engine one second past loading, so start-up and any sign-in completed on a later
	/// frame are done before the test acts.
	/// </summary>
	static void Start(string platform)
	{
		TestScene.Load("TestSuite", platform);
		EngineHost.Run(1);
	}

	static string HandlerName(object manager, string field)
	{
		// Reads a private instance field of a manager and gives the runtime type name of the
		// handler stored there; a missing or null field throws instead of failing the assertion.
		return manager.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager).GetType().Name;
	}

	static T Config<T>() where T : Component
	{
		// The configuration components sit on the scene object named MGF; gives null if it has no
		// component of type T.
		return GameObject.Find("MGF").GetComponent<T>();
	}

	/// <summary>
	/// Each row lists handler type names in the order achievements, leaderboards, save data,
	/// purchase, sharing, notifications; the Editor row expects the Google Play purchase handler
	/// and the iOS notification handler.
	/// </summary>
	[Theory]
	[InlineData("Editor", "AchievementHandlerUnityEditor LeaderboardHandlerUnityEditor SaveDataHandlerLocal PurchaseHandlerGooglePlay SharingHandlerUnityEditor NotificationHandlerIOS")]
	[InlineData("iOS", "AchievementHandlerAppleGameCenter LeaderboardHandlerAppleGameCenter SaveDataHandlerApple PurchaseHandlerAppleAppStore SharingHandleriOS NotificationHandlerIOS")]
	[InlineData("Android", "AchievementHandlerGooglePlay LeaderboardHandlerGooglePlay SaveDataHandlerGoogle PurchaseHandlerGooglePlay SharingHandlerAndroid NotificationHandlerAndroid")]
	[InlineData("FireOS", "AchievementHandlerAmazonGameCircle LeaderboardHandlerAmazonGameCircle SaveDataHandlerAmazon PurchaseHandlerAmazonStore SharingHandlerAndroid NotificationHandlerAndroid")]
	public void EachPlatformGetsItsHandlers(string platform, string handlers)
	{
		Start(platform);
		Assert.Equal(handlers, string.Join(" ",
			HandlerName(MGF.achievements, "achievementHandler"), HandlerName(MGF.leaderboards, "leaderboardHandler"),
			HandlerName(MGF.saveData, "saveDataHandler"), HandlerName(MGF.purchase, "purchaseHandler"),
			HandlerName(MGF.sharing, "sharingHandler"), HandlerName(MGF.notifications, "notificationHandler")));
		// the platform was first read on the editor (no UNITY_PLATFORM), which also sets the device
		Assert.Contains(CurrentPlatform.instance.device, new[] { CurrentPlatform.PHONE, CurrentPlatform.TABLET });
	}

	[Theory]
	[InlineData("Editor")]
	[InlineData("iOS")]
	[InlineData("Android")]
	[InlineData("FireOS")]
	public void TestScreenPassesEveryCheckButThePurchase(string platform)
	{
		Start(platform);
		// ServiceHost.acceptPayments is left false, and the whole info text must show every check
		// passing except Purchase, which reads Failed; the start button stays disabled afterwards.
		TestScene.Get<TestSuite>("TestSuite").StartTests();
		EngineHost.Run(3);
		Assert.Equal("CurrentPlatform: ✓ \nSaveData: ✓ \nAchievements: ✓ \nLeaderboards: ✓ \nNotifications: ✓ \nPlatformString: ✓ \n"
			+ "Analytics: ✓ \nPurchase: Failed \nAds: ✓ \nSharing: ✓ \n\nAll tests completed", GameObject.Find("InfoText").GetComponent<Text>().text);
		Assert.False(GameObject.Find("StartTestsButton").GetComponent<Button>().interactable);
	}

	[Fact]
	public void AchievementUpdatesAddOrReplace()
	{
		Start("Editor");
		// Worked: 30 is stored, then 25 with the add flag true gives 55, then 10 with the flag
		// false replaces it, giving 10.
		MGF.achievements.UpdateAchievement("achievement2", 30, false);
		MGF.achievements.UpdateAchievement("achievement2", 25, true);
		Assert.Equal(55, MGF.achievements.GetAchievement("achievement2").progressPercent);
		MGF.achievements.UpdateAchievement("achievement2", 10, false);
		Assert.Equal(10, MGF.achievements.GetAchievement("achievement2").progressPercent);
	}

	[Fact]
	public void GoogleAchievementsComeFromTheServer()
	{
		Start("Android");
		var achievement1 = MGF.achievements.GetAchievement("achievement1");
		Assert.False(achievement1.isIncremental);
		Assert.Equal(0, achievement1.progressPercent);
		Assert.Equal("Achievement 1", achievement1.title);
		Assert.True(MGF.achievements.GetAchievement("achievement2").isIncremental);
	}

	[Fact]
	public void GameCenterAddsLockedAchievementsFromTheConfiguration()
	{
		Start("iOS");
		Assert.Equal(0, MGF.achievements.GetAchievement("achievement1").progressPercent);
		Assert.Equal("Achievement 2", MGF.achievements.GetAchievement("achievement2").title);
		MGF.achievements.UpdateAchievement("achievement1", 40, false);
		// Init runs again after progress was reported, and the short Run lets the load answer; the
		// 40 must survive while achievement2 stays at 0.
		MGF.achievements.Init(Config<MobileGameFramework.Achievements.AchievementConfiguration>());
		EngineHost.Run(0.1f);
		Assert.Equal(40, MGF.achievements.GetAchievement("achievement1").progressPercent);
		Assert.Equal(0, MGF.achievements.GetAchievement("achievement2").progressPercent);
	}

	[Fact]
	public void BadIdsEmptyIdsAndNegativeScoresAreRejected()
	{
		Start("Android");
		// Ids absent from the configuration throw ArgumentException, ids present with incomplete
		// data throw MissingValueInConfigurationException; a negative score is refused, and the
		// last, valid submit must not throw.
		Assert.Throws<ArgumentException>(() => MGF.achievements.GetAchievement("badID"));
		Assert.Throws<MissingValueInConfigurationException>(() => MGF.achievements.UpdateAchievement("achievementBadData", 1, false));
		Assert.Throws<ArgumentException>(() => MGF.leaderboards.SubmitScore("badID", 1));
		Assert.Throws<MissingValueInConfigurationException>(() => MGF.leaderboards.ShowLeaderboard("leaderboardBadData"));
		Assert.Throws<ArgumentException>(() => MGF.leaderboards.SubmitScore("leaderboard1", -1));
		MGF.leaderboards.SubmitScore("leaderboard1", 100);
	}

	[Theory]
	[InlineData("Editor", true)]
	[InlineData("iOS", false)]
	[InlineData("FireOS", false)]
	public void AdsRaiseClosedThenFinishedOrAborted(string platform, bool watchedToEnd)
	{
		Start(platform);
		List<string> events = new List<string>();
		MGF.ads.OnInterstitialAdClosedEvent += () => events.Add("closed");
		MGF.ads.OnUnskippableVideoAdFinishedEvent += () => events.Add("finished");
		MGF.ads.OnUnskippableVideoAdAbortedEvent += () => events.Add("aborted");
		// Set before the ads are shown; the video is expected to raise finished when this is true
		// and aborted otherwise, after the interstitial's closed.
		ServiceHost.adsWatchedToEnd = watchedToEnd;
		Assert.True(MGF.ads.IsInterstitialAdReady());
		Assert.True(MGF.ads.IsUnskippableVideoAdReady());
		MGF.ads.ShowInterstitialAd();
		MGF.ads.ShowUnskippableVideoAd();
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { "closed", watchedToEnd ? "finished" : "aborted" }, events);
	}

	[Fact]
	public void AnalyticsSendsTheValueUnderDataKey()
	{
		Start("Editor");
		// The value must be sent under the event name plus _Data, here level_Data, as the last
		// event in ServiceHost.analyticsEvents; an empty name throws.
		MGF.analytics.TrackEvent("level", 3);
		var sent = ServiceHost.analyticsEvents.Last();
		Assert.Equal("level", sent.Key);
		Assert.Equal(3, sent.Value["level_Data"]);
		Assert.Throws<ArgumentException>(() => MGF.analytics.TrackEvent("", 0.5f));
	}

	[Theory]
	[InlineData("Editor")]
	[InlineData("iOS")]
	[InlineData("Android")]
	[InlineData("FireOS")]
	public void SaveDataRoundTrips(string platform)
	{
		// Loads without running a frame, unlike Start, so the counters are attached before
		// anything is saved or loaded.
		TestScene.Load("TestSuite", platform);
		int saved = 0, loaded = 0;
		MGF.saveData.OnDataSavedEvent += () => saved++;
		MGF.saveData.OnDataLoadedEvent += () => loaded++;
		// the first start: nothing saved yet, and not yet signed in to the cloud
		MGF.saveData.Load();
		Assert.Equal("0", MGF.saveData.GetString("levelProgress"));
		EngineHost.Run(1);
		MGF.saveData.SetString("playerName", "");
		MGF.saveData.SetString("coins", "3");
		MGF.saveData.SetInt("levelProgress", 7);
		MGF.saveData.Save();
		MGF.saveData.SetInt("levelProgress", 8);
		// Worked: the earlier Load and this one make loaded 2, the one Save makes saved 1, and the
		// 8 set after saving gives way to the saved 7.
		MGF.saveData.Load();
		Assert.Equal(1, saved);
		Assert.Equal(2, loaded);
		Assert.Equal(7, MGF.saveData.GetInt("levelProgress"));
		// the cloud save brings back every key it holds, an empty value in its place
		if (platform == "Android")
			Assert.Equal(("", "3"), (MGF.saveData.GetString("playerName"), MGF.saveData.GetString("coins")));
	}

	[Fact]
	public void FloatsReadTheSameUnderAnotherLanguage()
	{
		Start("Editor");
		// Written under German, which uses a decimal comma, and read under US English, the value
		// must still be 4.5; finally puts the culture back for later tests.
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			MGF.saveData.SetFloat("levelProgress", 4.5f);
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Assert.Equal(4.5f, MGF.saveData.GetFloat("levelProgress"));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	/// <summary>
	/// Each purchase answer becomes a string, with owned appended when the product already counts
	/// as purchased.
	/// </summary>
	static List<string> WatchPurchases()
	{
		List<string> events = new List<string>();
		MGF.purchase.OnProductPurchasedEvent += e => events.Add("bought " + e.product.id + (e.product.isPurchased ? " owned" : ""));
		MGF.purchase.OnProductPurchasedFailedEvent += e => events.Add("failed " + e.error);
		MGF.purchase.OnPurchaseRestoredEvent += () => events.Add("restored");
		return events;
	}

	[Fact]
	public void PurchaseIsAnsweredUnpaid()
	{
		Start("Android");
		List<string> events = WatchPurchases();
		// With payments not accepted, only a PaymentDeclined failure arrives and the product stays
		// unpurchased.
		MGF.purchase.BuyProduct("noads");
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { "failed PaymentDeclined" }, events);
		Assert.False(MGF.purchase.GetPurchaseProduct("noads").isPurchased);
	}

	[Fact]
	public void UnknownProductRaisesArgumentException()
	{
		Start("Editor");
		ArgumentException e = Assert.Throws<ArgumentException>(() => MGF.purchase.BuyProduct("badID"));
		Assert.StartsWith("productID badID not found", e.Message);
	}

	[Fact]
	public void PaidConsumableAndNonConsumable()
	{
		Start("FireOS");
		List<string> events = WatchPurchases();
		// Both purchases succeed; the consumable 100coins must arrive without the owned mark, the
		// non-consumable noads with it.
		ServiceHost.acceptPayments = true;
		MGF.purchase.BuyProduct("100coins");
		EngineHost.Run(0.1f);
		MGF.purchase.BuyProduct("noads");
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { "bought 100coins", "bought noads owned" }, events);
	}

	[Fact]
	public void OwnedProductsAreUnlockedOnInit()
	{
		Start("Android");
		PurchaseConfiguration configuration = Config<PurchaseConfiguration>();
		// Two non-consumable products with Google Play ids join the configuration, and Init runs
		// so the manager knows them before they are bought.
		configuration.productConfigurations = configuration.productConfigurations.Concat(new[] {
			new ProductConfiguration { id = "GoldenMonkey", GooglePlayID = "goldenmonkey", productType = ProductConfiguration.ProductType.NonConsumable },
			new ProductConfiguration { id = "Character3", GooglePlayID = "character3", productType = ProductConfiguration.ProductType.NonConsumable },
		}).ToArray();
		MGF.purchase.Init(configuration);
		EngineHost.Run(0.1f);
		ServiceHost.acceptPayments = true;
		MGF.purchase.BuyProduct("GoldenMonkey");
		EngineHost.Run(0.1f);
		MGF.purchase.BuyProduct("Character3");
		EngineHost.Run(0.1f);
		// With all PlayerPrefs deleted, the second Init must set the unlocks again from the
		// products still owned: character keys 2 and 3 and the golden monkey powerup.
		PlayerPrefs.DeleteAll();
		MGF.purchase.Init(configuration);
		EngineHost.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + "2"));
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + "3"));
		Assert.True(PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY));
	}

	[Theory]
	[InlineData("iOS")]
	[InlineData("Editor")]
	public void RestoreBringsBackOwnedProductsOnIOS(string platform)
	{
		Start(platform);
		ServiceHost.acceptPayments = true;
		MGF.purchase.BuyProduct("noads");
		EngineHost.Run(0.1f);
		// Clearing the local flag leaves only the restore to set it again; watching starts after
		// the purchase so it is not recorded.
		MGF.purchase.GetPurchaseProduct("noads").isPurchased = false;
		List<string> events = WatchPurchases();
		MGF.purchase.RestorePurchases();
		// On the Editor the restored event arrives within RestorePurchases, on iOS only after
		// frames run; only iOS then marks noads purchased again.
		Assert.Equal(platform == "iOS" ? new string[0] : new[] { "restored" }, events);
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { "restored" }, events);
		Assert.Equal(platform == "iOS", MGF.purchase.GetPurchaseProduct("noads").isPurchased);
	}

	[Fact]
	public void TimedPowerupsRunOutGoldenMonkeyStays()
	{
		// Runs with no scene; clearing PlayerPrefs leaves no powerup active from an earlier test.
		PlayerPrefs.DeleteAll();
		Assert.False(PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY));
		PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_GOLDEN_MONKEY);
		Assert.True(PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY));
		string unlocked = PowerupManager.instance.UnlockPowerup();
		Assert.Contains(unlocked, new[] { PowerupManager.POWERUP_MORE_COINS, PowerupManager.POWERUP_POWER_PUNCH, PowerupManager.POWERUP_CART });
		// A freshly unlocked timed powerup must have between POWERUP_DURATION minus 2 and
		// POWERUP_DURATION seconds left, allowing for elapsed time.
		Assert.InRange(PowerupManager.instance.GetRemainingSeconds(unlocked), Settings.POWERUP_DURATION - 2, Settings.POWERUP_DURATION);
		long past = DateTime.UtcNow.AddSeconds(-1).Ticks;
		// An end time one second in the past, as UTC ticks in a string, must make the powerup
		// inactive with 0 seconds left.
		PlayerPrefs.SetString(PlayerPrefsKeys.PowerupEndTime + unlocked, past.ToString());
		Assert.False(PowerupManager.instance.IsPowerupActive(unlocked));
		Assert.Equal(0, PowerupManager.instance.GetRemainingSeconds(unlocked));
	}
}

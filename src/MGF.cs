/*
 * Gives static shortcut fields to each framework manager singleton, so game code can write
 * MGF.ads.ShowInterstitialAd() instead of going through AdManager.instance.
 */
using UnityEngine;

using MobileGameFramework.Achievements;
using MobileGameFramework.Leaderboards;
using MobileGameFramework.Ads;
using MobileGameFramework.Notifications;
using MobileGameFramework.PlatformString;
using MobileGameFramework.Purchase;
using MobileGameFramework.SaveData;
using MobileGameFramework.Sharing;
using MobileGameFramework.Analytics;

/// <summary>
/// Shortcuts to all MobileGameFramework Managers
/// </summary>
public class MGF : MonoBehaviour
{
	/// <summary>
	/// These fields are filled once from each manager's static instance property and hold the same
	/// objects, so each manager still needs its own Init call before use.
	/// </summary>
	public static AchievementManager achievements = AchievementManager.instance;
	public static LeaderboardManager leaderboards = LeaderboardManager.instance;
	public static AdManager ads = AdManager.instance;
	public static NotificationManager notifications = NotificationManager.instance;
	public static PlatformStringManager platformString = PlatformStringManager.instance;
	public static PurchaseManager purchase = PurchaseManager.instance;
	public static SaveDataManager saveData = SaveDataManager.instance;
	public static SharingManager sharing = SharingManager.instance;
	public static AnalyticsManager analytics = AnalyticsManager.instance;
}

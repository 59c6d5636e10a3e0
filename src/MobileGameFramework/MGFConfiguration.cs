/*
 * Unity component that starts the framework's services once per run, from its Awake. It first
 * applies the Amazon flag, so that all later platform lookups see FIREOS. It then sets up or
 * removes the Amazon GameCircle manager and always initialises save data and platform strings.
 * Last, it starts each service switched on in the inspector, handing it the matching configuration
 * component from the same GameObject. Achievements and leaderboards can be deferred to an explicit
 * InitializeGameCenter call.
 */
using MobileGameFramework;
using MobileGameFramework.Achievements;
using MobileGameFramework.Ads;
using MobileGameFramework.Analytics;
using MobileGameFramework.Leaderboards;
using MobileGameFramework.Notifications;
using MobileGameFramework.PlatformString;
using MobileGameFramework.Purchase;
using MobileGameFramework.SaveData;
using MobileGameFramework.Sharing;
using UnityEngine;

namespace MobileGameFramework
{
/// <summary>
/// These attributes make Unity add each configuration component, so the GetComponent calls below
/// find one.
/// </summary>
[RequireComponent (typeof (PurchaseConfiguration))]
[RequireComponent (typeof (SaveDataConfiguration))]
[RequireComponent (typeof (LeaderboardConfiguration))]
[RequireComponent (typeof (AchievementConfiguration))]
[RequireComponent (typeof (AdConfiguration))]
[RequireComponent (typeof (PlatformStringConfiguration))]
[RequireComponent (typeof (AnalyticsConfiguration))]
public class MGFConfiguration : MonoBehaviour
{
#region services
    [Header("Services")]
    public bool IAP;
    public bool CloudSave;
    public bool Achievements;
    public bool Leaderboards;
    public bool Ads;
    public bool Sharing;
    public bool Notifications;
    public bool Analytics;
#endregion

#region Android
    [Header("Android")]
    public bool isAmazon;
#endregion

    [Header("Settings")]
    public bool initializeGameCenterOnStartup = true;

    /// <summary>
    /// Static, so it holds across instances: a second MGFConfiguration, for example in a reloaded
    /// scene, returns from Awake without initialising again.
    /// </summary>
    static bool isInitialised = false;

    void Awake ()
    {
        if (isInitialised)
        {
            return;
        }
        Init();
    }

    void Init()
    {
        // Set first, so later Awake calls skip even if a service below throws.
        isInitialised = true;
        
        if (isAmazon)
        {
            CurrentPlatform.instance.SetPlatformToAmazon();
        }

        // GameCircle starts only on FIREOS, and only when cloud save, achievements or leaderboards
        // is on. On FIREOS with none of them, neither branch runs and the manager object stays.
        if (CurrentPlatform.instance.platform == CurrentPlatform.FIREOS && (CloudSave || Achievements || Leaderboards))
        {
            AGSClient.Init(Leaderboards, Achievements, CloudSave);
        }
        else if (CurrentPlatform.instance.platform != CurrentPlatform.FIREOS)
        {
            // On every other platform, the scene object named "AmazonGameCircleManager" is
            // destroyed.
            Destroy(GameObject.Find("AmazonGameCircleManager"));
        }

        // These two run whatever the service flags say; CloudSave only selects the save mode
        // passed in.
        InitSaveData();
        InitPlatformString();

        if (IAP)
        {
            InitPurchasing();
        }
        if (Achievements && initializeGameCenterOnStartup)
        {
            InitAchievements();
        }
        if (Leaderboards && initializeGameCenterOnStartup)
        {
            InitLeaderboards();
        }
        if (Ads)
        {
            InitAds();
        }
        if (Sharing)
        {
            InitSharing();
        }
        if (Notifications)
        {
            InitNotifications();
        }
        if(Analytics)
        {
            InitAnalytics();
        }
    }

    /// <summary>
    /// Both run regardless of the Achievements and Leaderboards flags.
    /// </summary>
    public void InitializeGameCenter()
    {
        InitAchievements();
        InitLeaderboards();
    }

    void InitSaveData ()
    {
        MGF.saveData.Init(CloudSave, GetComponent<SaveDataConfiguration>());
    }

    void InitPlatformString()
    {
        MGF.platformString.Init(GetComponent<PlatformStringConfiguration>());
    }

    void InitPurchasing ()
    {
        MGF.purchase.Init(GetComponent<PurchaseConfiguration>());
    }

    void InitAchievements()
    {
        MGF.achievements.Init(GetComponent<AchievementConfiguration>());
    }

    void InitLeaderboards()
    {
        // Passing the Achievements flag makes the leaderboard handler skip its own sign-in when
        // achievements are also enabled.
        MGF.leaderboards.Init(GetComponent<LeaderboardConfiguration>(), Achievements);
    }

    void InitAds ()
    {
        var obj = GetComponent<AdConfiguration>().scriptUpdater;
        // The prefab referenced by scriptUpdater is cloned into the scene before MGF.ads.Init
        // runs.
        Instantiate(obj);
        MGF.ads.Init(GetComponent<AdConfiguration>());
    }

    void InitSharing()
    {
        MGF.sharing.Init();
    }

    void InitNotifications()
    {
        MGF.notifications.Init();
    }

    void InitAnalytics()
    {
        MGF.analytics.Init(GetComponent<AnalyticsConfiguration>());
        // The GameAnalytics object is only instantiated for that provider, and only after
        // MGF.analytics.Init.
        if (GetComponent<AnalyticsConfiguration>().serviceProvider == AnalyticsProvider.ServiceProvider.GameAnalytics)
        {
            var obj = GetComponent<AnalyticsConfiguration>().gameAnalyticsObject;
            Instantiate(obj);
        }
    }
}
}

/*
 * Exercises the achievements service once its data has loaded: SetUp subscribes to the load event,
 * so StartTest runs the checks either at once, when achievementsLoaded is already true, or later
 * from OnAchievementsLoaded. The four checks then run in a fixed order, and OnTestFinished reports
 * the accumulated result. Failures are logged through TestFailed or TestAssert and do not stop the
 * remaining checks.
 */
using System;
using UnityEngine;

using MobileGameFramework.Achievements;

public class AchievementsTest : TestCase {
    public override void SetUp() {
        // Subscribing before StartTest runs lets a load that completes after StartTest still start
        // the checks.
        MGF.achievements.OnAchievementsLoadedEvent += OnAchievementsLoaded;
    }

    public override void TearDown() {
        // Removing the handler keeps a later load event from calling OnAchievementsLoaded on this
        // test again.
        MGF.achievements.OnAchievementsLoadedEvent -= OnAchievementsLoaded;
    }

    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());
        // When the data is not yet loaded, nothing runs here; the checks start only when
        // OnAchievementsLoadedEvent fires.
        if (MGF.achievements.achievementsLoaded)
            StartTestAfterAchievementsLoaded();
    }

    private void OnAchievementsLoaded() {
        StartTestAfterAchievementsLoaded();
    }

    /// <summary>
    /// Runs lookups, updates and bad-data cases in sequence, then reports. Each check records
    /// failures instead of throwing, so every check runs.
    /// </summary>
    private void StartTestAfterAchievementsLoaded() {
        TestGetAchievement();
        TestUpdateAchievement();
        TestGetAchievementBadData();
        TestUpdateAchievementBadData();
        OnTestFinished();
    }

    private void TestGetAchievement() {
        Achievement ach1;
        Achievement ach2;

        // achievement1 and achievement2 are expected to be configured IDs, so a null result counts
        // as a failure.
        ach1 = MGF.achievements.GetAchievement("achievement1");
        TestAssert.IsNotNull(ach1, "TestGetAchievement: achievement1 is null");
        ach2 = MGF.achievements.GetAchievement("achievement2");
        TestAssert.IsNotNull(ach2, "TestGetAchievement: achievement2 is null");

		// test bad ID
		bool didThrow = false;
		// An unknown ID must raise ArgumentException. Any other exception type is logged as a
		// failure, and because didThrow then stays false, the not-thrown message is logged as
		// well.
		try
		{
			MGF.achievements.GetAchievement("badID");
		}
		catch(ArgumentException ae)
		{
			didThrow = true;
		}
		catch(Exception ex)
		{
            TestFailed("TestGetAchievement for ID badID failed with exception", ex);
		}
        if(!didThrow)
        {
            TestFailed("TestGetAchievement: ArgumentException not catched for bad achievement ID");
        }


        // Expected flags differ by platform. On Android, achievement1 is not incremental and
        // achievement2 is; on every other platform, both are incremental.
        if(MobileGameFramework.CurrentPlatform.instance.platform == MobileGameFramework.CurrentPlatform.ANDROID) {
            TestAssert.IsFalse(ach1.isIncremental);
            TestAssert.IsTrue(ach2.isIncremental);
        }
        else {
            TestAssert.IsTrue(ach1.isIncremental);
            TestAssert.IsTrue(ach2.isIncremental);
        }
    }

    private void TestUpdateAchievement() {
        // Valid updates only have to complete without an exception; their effect is not checked
        // here.
        try {
            MGF.achievements.UpdateAchievement("achievement1", 50f, false);
        }
        catch(Exception ex) {
            TestFailed("TestUpdateAchievement for ID achievement1 failed", ex);
        }

        try {
            MGF.achievements.UpdateAchievement("achievement2", 1f, true);
        }
        catch(Exception ex) {
            TestFailed("TestUpdateAchievement for ID achievement2 failed", ex);
        }

		// test bad ID
		bool didThrow = false;
		// As in TestGetAchievement, an unknown ID passed to UpdateAchievement must raise
		// ArgumentException.
		try
		{
			MGF.achievements.UpdateAchievement("badID", 1f, true);
		}
		catch(ArgumentException ae)
		{
			didThrow = true;
		}
		catch(Exception ex)
		{
            TestFailed("TestUpdateAchievement for ID badID failed with exception", ex);
		}
        if(!didThrow)
        {
            TestFailed("TestUpdateAchievement: ArgumentException not catched for bad achievement ID");
        }
    }

    /// <summary>
    /// achievementBadData is a known ID expected to lack a configuration value, so the lookup must
    /// raise MissingValueInConfigurationException rather than ArgumentException.
    /// </summary>
    private void TestGetAchievementBadData() {
        bool didThrow = false;
        try
        {
            MGF.achievements.GetAchievement("achievementBadData");
        }
        catch(MissingValueInConfigurationException mvice)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TestGetAchievementBadData for ID achievement1 failed with exception", ex);
        }
        if(!didThrow)
        {
            TestFailed("TestGetAchievementBadData: MissingValueInConfigurationException not catched for bad achievement ID");
        }
    }

    private void TestUpdateAchievementBadData() {
        bool didThrow = false;
        try {
            // The same incomplete entry must also make UpdateAchievement raise
            // MissingValueInConfigurationException.
            MGF.achievements.UpdateAchievement("achievementBadData", 50f, false);
        }
        catch(MissingValueInConfigurationException mvice) {
            didThrow = true;
        }
        catch(Exception ex) {
            TestFailed("TestUpdateAchievementBadData for ID achievement1 failed with exception", ex);
        }
        if(!didThrow) {
            TestFailed("TestUpdateAchievementBadData: MissingValueInConfigurationException not catched for bad achievement ID");
        }
    }
    
}

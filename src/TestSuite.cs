/*
 * Runs a chosen set of feature tests one after another and shows each test's state in an on-screen
 * text. Start builds the list from the enabled flags and marks every name as pending. StartTests
 * runs the first test, and each test's finished event records the result, tears the test down,
 * redraws the list and starts the next test until all have run. Result i always belongs to test i,
 * because the results list and currentTestCaseIndex advance together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class TestSuite : MonoBehaviour
{
	public bool currentPlatform;
	public bool saveData;
	public bool achievements;
	public bool leaderboards;
	public bool notifications;
	public bool platformString;
	public bool analytics;
	public bool purchase;
	public bool ads;
	public bool sharing;

	/// <summary>
	/// List order is run order, fixed by the order of the checks in Start.
	/// </summary>
	private List<KeyValuePair<string, TestCase>> testCases;
	private List<bool> testResults;
	private int currentTestCaseIndex;
	private Text infoText;
	private Button startTestsButton;

	void Start()
	{
		// Makes failed Unity asserts throw exceptions instead of only logging them.
		Assert.raiseExceptions = true;
		// Both objects must exist in the scene under exactly these names.
		infoText = GameObject.Find("InfoText").GetComponent<Text>();
		startTestsButton = GameObject.Find("StartTestsButton").GetComponent<Button>();
		infoText.text = string.Empty;
		testResults = new List<bool>();
		testCases = new List<KeyValuePair<string, TestCase>>();

		if (currentPlatform)
			testCases.Add(new KeyValuePair<string, TestCase>("CurrentPlatform", new CurrentPlatformTest()));

		if (saveData)
			testCases.Add(new KeyValuePair<string, TestCase>("SaveData", new SaveDataTest()));

		if (achievements)
			testCases.Add(new KeyValuePair<string, TestCase>("Achievements", new AchievementsTest()));

		if (leaderboards)
			testCases.Add(new KeyValuePair<string, TestCase>("Leaderboards", new LeaderboardsTest()));

		if (notifications)
			testCases.Add(new KeyValuePair<string, TestCase>("Notifications", new NotificationsTest()));

		if (platformString)
			testCases.Add(new KeyValuePair<string, TestCase>("PlatformString", new PlatformStringTest()));

		if (analytics)
			testCases.Add(new KeyValuePair<string, TestCase>("Analytics", new AnalyticsTest()));

		if (purchase)
			testCases.Add(new KeyValuePair<string, TestCase>("Purchase", new PurchaseTest()));

		if (ads)
			testCases.Add(new KeyValuePair<string, TestCase>("Ads", new AdsTest()));

		if (sharing)
			testCases.Add(new KeyValuePair<string, TestCase>("Sharing", new SharingTest()));

		for (int i = 0; i < testCases.Count; i++)
		{
			string testName = testCases[i].Key;
			infoText.text += testName + ": ...\n";   
		}
	}

	public void StartTests()
	{
		Debug.Log("STARTING TESTS");
		// With no test enabled there is nothing to run, and the button stays on.
		if (testCases.Count == 0)
			return;
		startTestsButton.interactable = false;
		currentTestCaseIndex = 0;

		StartNextTest();
	}
		
	private void StartNextTest()
	{
		// Needs currentTestCaseIndex below Count, which the empty-list check in StartTests ensures
		// for the first call.
		TestCase testCase = testCases[currentTestCaseIndex].Value;
		TestAssert.currentTestCase = testCase;
		// Subscribing before SetUp and StartTest means a test that finishes at once still reaches
		// TestFinished.
		testCase.OnTestFinishedEvent += TestFinished;
		testCase.SetUp();
		testCase.StartTest();
	}

	private void TestFinished(bool success)
	{
		testResults.Add(success);

		TestCase testCase = testCases[currentTestCaseIndex].Value;
		// Unhooking stops a later raise of this test's event from adding a second result.
		testCase.OnTestFinishedEvent -= TestFinished;
		testCase.TearDown();
		currentTestCaseIndex++;
		
		infoText.text = string.Empty;
		for (int i = 0; i < testCases.Count; i++)
		{
			string testName = testCases[i].Key;

			// With three tests, after the second finishes the index is 2: the first two show their
			// result and the third shows Running.
			if (i < currentTestCaseIndex)
			{
				if (testResults[i])
					infoText.text += testName + ": ✓ \n";
				else
					infoText.text += testName + ": Failed \n";
			} 
			else if (i == currentTestCaseIndex)
			{
				infoText.text += testName + ": Running... \n";   
			} 
			else
			{
				infoText.text += testName + ": ...\n";   
			}
		}
		
		// The index equals Count only after the last test, and the button is left disabled.
		if (currentTestCaseIndex == testCases.Count)
		{
			infoText.text += "\nAll tests completed";
			Debug.Log("ALL TESTS COMPLETED");
		}
		else
		{
			StartNextTest();
		}
	}
}

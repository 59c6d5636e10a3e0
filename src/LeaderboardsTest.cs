/*
 * Checks leaderboard score submission and display with a configured ID, an unknown ID and an entry
 * lacking configuration values, plus a negative value for scores. Each case logs its own failure
 * and the next case still runs. OnTestFinished reports the collected result after both methods
 * return.
 */
using System;
using UnityEngine;

public class LeaderboardsTest : TestCase {

    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());
        TestSubmitScore();
        TestShowLeaderboard();
        OnTestFinished();
    }

    private void TestSubmitScore() {
        // 100 is a non-negative score expected to be accepted for leaderboard1.
        long scoreValue = 100;

        try {
            MGF.leaderboards.SubmitScore("leaderboard1", scoreValue);
        }
        catch(Exception ex) {
            TestFailed("TestSubmitScore failed with exception", ex);
        }

		// test bad ID
		bool didThrow = false;
		// An unknown leaderboard ID must raise ArgumentException.
		try
		{
			MGF.leaderboards.SubmitScore("badID", scoreValue);
		}
		catch(ArgumentException ae)
		{
			didThrow = true;
		}
		catch(Exception ex)
		{
            TestFailed("TestSubmitScore failed with exception", ex);
		}
        if(!didThrow)
        {
            TestFailed("TestSubmitScore: ArgumentException not catched for bad achievement ID");
        }

        didThrow = false;
        try
        {
            // leaderboardBadData is expected to exist but lack a configuration value, which must
            // raise MissingValueInConfigurationException instead of ArgumentException.
            MGF.leaderboards.SubmitScore("leaderboardBadData", scoreValue);
        }
        catch(MissingValueInConfigurationException mvce)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TestSubmitScore failed with exception", ex);
        }
        if(!didThrow)
        {
            TestFailed("TestSubmitScore: MissingValueInConfigurationException not catched for bad achievement ID");
        }

        // test negative score
        didThrow = false;
        // With a valid ID, the only invalid input is the score -1, which must raise
        // ArgumentException; a score of 0 is not probed.
        try
        {
            MGF.leaderboards.SubmitScore("leaderboard1", -1);
        }
        catch(ArgumentException ae)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TestSubmitScore failed with exception", ex);
        }
        if(!didThrow)
        {
            TestFailed("TestSubmitScore: ArgumentException not catched for negative score value");
        }
    } // end TestSubmitScore

    private void TestShowLeaderboard() {
        // Showing leaderboard1 only has to complete without an exception; what appears on screen
        // is not checked.
        try {
            MGF.leaderboards.ShowLeaderboard("leaderboard1");
        }
        catch(Exception ex) {
            TestFailed("TestShowLeaderboard failed with exception", ex);
        }

        // test bad ID
        bool didThrow = false;
        try
        {
            MGF.leaderboards.ShowLeaderboard("badID");
        }
        catch(ArgumentException ae)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TestShowLeaderboard failed with exception", ex);
        }
        if(!didThrow)
        {
            TestFailed("TestShowLeaderboard: ArgumentException not catched for bad achievement ID");
        }

        // didThrow is reset so the result of the bad-ID case does not carry over into this one.
        didThrow = false;
        try
        {
            MGF.leaderboards.ShowLeaderboard("leaderboardBadData");
        }
        catch(MissingValueInConfigurationException mvce)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TestShowLeaderboard failed with exception", ex);
        }
        if(!didThrow)
        {
            TestFailed("TestShowLeaderboard: MissingValueInConfigurationException not catched for bad achievement ID");
        }
    } // end TestShowLeaderboard


} // end class LeaderboardsTest

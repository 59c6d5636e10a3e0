/*
 * Checks that TrackEvent accepts events with no value, with an int and with a float. It also
 * checks that an empty event name is rejected with ArgumentException in each of those three forms.
 * Both methods run synchronously, and OnTestFinished then reports the collected result.
 */
using System;
using UnityEngine;

public class AnalyticsTest : TestCase {
    
    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());
        TrackEventTest();
        TrackEventBadDataTest();
        OnTestFinished();
    }

    /// <summary>
    /// Each call has its own try block, so a failure in one overload is logged and the others still
    /// run.
    /// </summary>
    private void TrackEventTest() {
        try {
            MGF.analytics.TrackEvent("TestWithoutValue");
        }
        catch(Exception ex) {
            TestFailed("TrackEventTest failed with exception when tracking event without value", ex);
        }

        try {
            // The int and float overloads are called with 1 and 0.1f. Only the absence of an
            // exception is checked, not what gets tracked.
            MGF.analytics.TrackEvent("TestWithInt", 1);
        }
        catch(Exception ex) {
            TestFailed("TrackEventTest failed with exception when tracking event with int", ex);
        }

        try {
            MGF.analytics.TrackEvent("TestWithFloat", 0.1f);
        }
        catch(Exception ex) {
            TestFailed("TrackEventTest failed with exception when tracking event with float", ex);
        }
    } // end TrackEventTest

    private void TrackEventBadDataTest() {
        bool didThrow = false;
        try
        {
            // An empty name must raise ArgumentException. A different exception type is logged as
            // a failure and also leaves didThrow false.
            MGF.analytics.TrackEvent("");
        }
        catch(ArgumentException ae)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TrackEventBadDataTest failed with exception when tracking event without value", ex);
        }
        if(!didThrow)
        {
            TestFailed("TrackEventBadDataTest: Failed to catch ArgumentException with bad ID");
        }

        // The flag is reset before each case, so a throw in an earlier case cannot make a later
        // one pass.
        didThrow = false;
        try
        {
            MGF.analytics.TrackEvent("", 1);
        }
        catch(ArgumentException ae)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TrackEventBadDataTest failed with exception when tracking event with int", ex);
        }
        if(!didThrow)
        {
            TestFailed("TrackEventBadDataTest: Failed to catch ArgumentException with bad ID");
        }    

        didThrow = false;
        try
        {
            MGF.analytics.TrackEvent("", 0.1f);
        }
        catch(ArgumentException ae)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TrackEventBadDataTest failed with exception when tracking event with float", ex);
        }
        if(!didThrow)
        {
            TestFailed("TrackEventBadDataTest: Failed to catch ArgumentException with bad ID");
        }    
    } // end TrackEventBadDataTest

} // end class AnalyticsTest

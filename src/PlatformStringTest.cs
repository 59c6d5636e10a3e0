/*
 * Checks that GetString returns the per-platform text for shareText and raises ArgumentException
 * for an unknown key.
 */
using System;
using UnityEngine;

public class PlatformStringTest : TestCase {
    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());
        TestGetString();
        OnTestFinished();
    }

    private void TestGetString() {
        try {
            string platformString = MGF.platformString.GetString("shareText");
            // The Editor is grouped with iOS and expects the App Store text. On a platform outside
            // these four, no text is asserted.
            if(MobileGameFramework.CurrentPlatform.instance.platform == MobileGameFramework.CurrentPlatform.IOS || MobileGameFramework.CurrentPlatform.instance.platform == MobileGameFramework.CurrentPlatform.EDITOR) {
                TestAssert.AreEqual(platformString, "Download from the App Store");
            }
            else if(MobileGameFramework.CurrentPlatform.instance.platform == MobileGameFramework.CurrentPlatform.ANDROID) {
                TestAssert.AreEqual(platformString, "Get it on Google Play");
            }
            else if(MobileGameFramework.CurrentPlatform.instance.platform == MobileGameFramework.CurrentPlatform.FIREOS) {
                TestAssert.AreEqual(platformString, "Available on Amazon");
            }
        }
        catch(Exception ex) {
            // Assertion mismatches are handled inside TestAssert, so this catch sees only
            // exceptions from GetString or the platform lookup.
            TestFailed("TestGetString failed with exception", ex);
        }

        // An unknown key must raise ArgumentException. Another exception type logs a failure and
        // leaves didThrow false.
        bool didThrow = false;
        try
        {
            MGF.platformString.GetString("badID");
        }
        catch(ArgumentException ae)
        {
            didThrow = true;
        }
        catch(Exception ex)
        {
            TestFailed("TestGetString failed with exception", ex);
        }
        if(!didThrow)
        {
            TestFailed("TestGetString: Failed to catch ArgumentException with bad ID");
        }
    }
}

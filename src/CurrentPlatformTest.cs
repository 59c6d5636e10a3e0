/*
 * Asserts that CurrentPlatform.instance.platform equals one of the four known platform constants.
 * String == compares values, so any other value, including null, fails the assertion.
 */
using MobileGameFramework;
using UnityEngine;

public class CurrentPlatformTest : TestCase {
    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());
        TestPlatform();
        OnTestFinished();
    }

    private void TestPlatform() {
        string platform = CurrentPlatform.instance.platform;
        bool isPlatformKnown = platform == CurrentPlatform.IOS || platform == CurrentPlatform.ANDROID || platform == CurrentPlatform.FIREOS || platform == CurrentPlatform.EDITOR;
        TestAssert.IsTrue(isPlatformKnown, "The platform the app is running on is unknown");
    }
}

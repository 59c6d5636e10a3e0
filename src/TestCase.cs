/*
 * Base class for the tests: subclasses override SetUp, StartTest and TearDown, report problems
 * through TestFailed, and call OnTestFinished to raise OnTestFinishedEvent with the overall
 * result.
 */
using System;
using UnityEngine;

public class TestCase {
    public delegate void TestCaseEventHandler(bool success);
    public event TestCaseEventHandler OnTestFinishedEvent;

    /// <summary>
    /// Starts true. TestFailed sets it to false and nothing here sets it back, so a single failure
    /// makes OnTestFinished report false.
    /// </summary>
    protected bool testSuccessful = true;

    public virtual void SetUp() { }

    public virtual void TearDown() { }

    public virtual void StartTest() {
        // The default test passes at once, reporting true without running anything.
        if(OnTestFinishedEvent != null) OnTestFinishedEvent(true);
    }

    protected virtual void OnTestFinished() {
        if (OnTestFinishedEvent != null) OnTestFinishedEvent(testSuccessful);
    }

    public virtual void TestFailed(string message) {
        testSuccessful = false;
        Debug.LogError(this.ToString() + " failed");
        Debug.LogError(message);
    }

    public virtual void TestFailed(string message, Exception ex) {
        testSuccessful = false;
        Debug.LogError(this.ToString() + " failed");
        Debug.LogError(message);
        Debug.LogException(ex);
    }
}

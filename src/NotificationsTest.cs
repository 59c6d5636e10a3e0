/*
 * Calls the notification service to request permission, schedule one notification and cancel one,
 * in that order. The test passes if none of the calls throws; no assertion inspects the outcome.
 */
using System;
using MobileGameFramework.Notifications;
using UnityEngine;

public class NotificationsTest : TestCase {
    public override void StartTest() {
        Debug.Log("START TEST: " + this.ToString());

        TestRequestNotificationPermission();
        TestSheduleNotification();
        TestCancelNotification();

        OnTestFinished();
    }

    private void TestRequestNotificationPermission() {
        try {
            MGF.notifications.RequestNotificationPermission();
        }
        catch(Exception ex) {
            TestFailed("TestRequestNotificationPermission failed with exception", ex);
        }
    }

    private void TestSheduleNotification() {
        try {
            MGF.notifications.ScheduleNotification("Notification1", "Das ist eine Notification!", 11, 5);
        }
        catch(Exception ex) {
            TestFailed("TestSheduleNotification failed with exception", ex);
        }
    }

    private void TestCancelNotification() {
        try {
            // Passes 11, the same value given as the third argument to ScheduleNotification in
            // TestSheduleNotification.
            MGF.notifications.CancelNotification(11);
        }
        catch(Exception ex) {
            TestFailed("TestCancelNotification failed with exception", ex);
        }
    }
}

/*
 * Schedules and cancels local notifications on Android through the Area730 notifications library;
 * permission requests need nothing here and return at once.
 */
using Area730.Notifications;
using UnityEngine;
using System;

namespace MobileGameFramework.Notifications
{
    public class NotificationHandlerAndroid : INotificationHandler
    {
        public void ScheduleNotification(string title, string text, int notificationID, int delayInSeconds)
        {
            Debug.Log("ScheduleNotification: " + text + " / " + notificationID + " / " + (delayInSeconds));
            // TimeSpan(hours, minutes, seconds): 90 becomes 1 minute 30 seconds, and larger second
            // counts roll over into minutes and hours.
            TimeSpan delay = new TimeSpan(0,0, delayInSeconds);
            NotificationBuilder builder = new NotificationBuilder(notificationID, title, text);
            builder.setDefaults(-1).setDelay(delay).setAutoCancel(true).setTicker(text).setColor("#71BB6F").setSmallIcon("default_icon");
            // notificationID is the handle that CancelNotification later passes back.
            AndroidNotifications.scheduleNotification(builder.build());
        }
        
        public void CancelNotification(int notificationID)
        {
            AndroidNotifications.cancelNotification(notificationID);
        }

        public void RequestNotificationPermission()
        {
            return;
        }
    }
}

/*
 * Notification handler whose three methods return at once, so scheduling, cancelling and
 * permission requests have no effect on iOS or in the editor.
 */
using UnityEngine;

namespace MobileGameFramework.Notifications
{
    public class NotificationHandlerIOS : INotificationHandler
    {
        public void ScheduleNotification(string title, string text, int notificationID, int delayInSeconds)
        {
            return;
        }

        public void CancelNotification(int notificationID)
        {
            return;
        }

        public void RequestNotificationPermission()
        {
            return;
        }
    }
}

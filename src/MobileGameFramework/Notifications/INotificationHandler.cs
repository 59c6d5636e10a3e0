namespace MobileGameFramework.Notifications
{
    public interface INotificationHandler
    {
        /// <summary>
        /// A notification is named by an int id, and its delay is in whole seconds.
        /// </summary>
        void ScheduleNotification(string title, string text, int notificationID, int delayInSeconds);
        void CancelNotification(int notificationID);
        void RequestNotificationPermission();
    }
}

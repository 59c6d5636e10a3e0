/*
 * Chooses one notification handler for the running platform and forwards every call to it. Init
 * builds the platform-to-factory table and invokes the factory for
 * CurrentPlatform.instance.platform. FIREOS shares the Android handler, and the editor gets the
 * iOS one, whose methods do nothing. notificationHandler stays null until Init runs.
 */
using System;
using System.Collections.Generic;

namespace MobileGameFramework.Notifications
{
    public class NotificationManager
    {
        /// <summary>
        /// Rebuilt on each Init, so repeated Init calls replace the handler rather than throwing on
        /// duplicate keys.
        /// </summary>
        Dictionary<string, Func<INotificationHandler>> handler;

        INotificationHandler notificationHandler;

        private NotificationManager() { }
        private static readonly NotificationManager _instance = new NotificationManager();
        public static NotificationManager instance
        {
            get
            {
                return _instance;
            }
        }

        public void Init()
        {
            handler = new Dictionary<string, Func<INotificationHandler>>();
            handler.Add(CurrentPlatform.IOS, HandlerCreator<NotificationHandlerIOS>.Create);
            handler.Add(CurrentPlatform.ANDROID, HandlerCreator<NotificationHandlerAndroid>.Create);
            handler.Add(CurrentPlatform.FIREOS, HandlerCreator<NotificationHandlerAndroid>.Create);
            handler.Add(CurrentPlatform.EDITOR, HandlerCreator<NotificationHandlerIOS>.Create);

            // A platform string with no entry makes the indexer throw KeyNotFoundException.
            notificationHandler = handler[CurrentPlatform.instance.platform].Invoke();
        }
        
        public void ScheduleNotification(string title, string text, int notificationID, int delayInSeconds)
        {
            // No checks here; the handler receives the arguments exactly as given.
            notificationHandler.ScheduleNotification(title, text, notificationID, delayInSeconds);
        }
        
        public void CancelNotification(int notificationID)
        {
            notificationHandler.CancelNotification(notificationID);
        }

        public void RequestNotificationPermission ()
        {
            notificationHandler.RequestNotificationPermission();
        }
    }
}

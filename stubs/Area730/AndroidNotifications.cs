// Stand-in for the Area730 Android local-notifications plugin (Area730.Notifications): the notification builder
// chain, and the device's notification service, which prints each scheduled and cancelled notification.
using System;

namespace Area730.Notifications
{
	public class Notification
	{
		internal int id;
		internal string title;
		internal string text;
		internal TimeSpan delay;
		internal int defaults;
		internal bool autoCancel;
		internal string ticker;
		internal string color;
		internal string smallIcon;
	}

	public class NotificationBuilder
	{
		readonly Notification notification = new Notification();

		public NotificationBuilder(int id, string title, string text)
		{
			notification.id = id;
			notification.title = title;
			notification.text = text;
		}

		public NotificationBuilder setDefaults(int defaults)
		{
			notification.defaults = defaults;
			return this;
		}

		public NotificationBuilder setDelay(TimeSpan delay)
		{
			notification.delay = delay;
			return this;
		}

		public NotificationBuilder setAutoCancel(bool autoCancel)
		{
			notification.autoCancel = autoCancel;
			return this;
		}

		public NotificationBuilder setTicker(string ticker)
		{
			notification.ticker = ticker;
			return this;
		}

		public NotificationBuilder setColor(string color)
		{
			notification.color = color;
			return this;
		}

		public NotificationBuilder setSmallIcon(string smallIcon)
		{
			notification.smallIcon = smallIcon;
			return this;
		}

		public Notification build()
		{
			return notification;
		}
	}

	public static class AndroidNotifications
	{
		public static void scheduleNotification(Notification n)
		{
			Console.WriteLine("Android notification #" + n.id + " scheduled in " + n.delay.TotalSeconds + " s: \"" + n.title + "\" \"" + n.text + "\" (ticker \"" + n.ticker + "\", color " + n.color + ", icon " + n.smallIcon + ", defaults " + n.defaults + ", auto-cancel " + n.autoCancel + ")");
		}

		public static void cancelNotification(int id)
		{
			Console.WriteLine("Android notification #" + id + " cancelled");
		}
	}
}

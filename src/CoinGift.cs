using System;
using UnityEngine;
using I2.Loc;

/// <summary>
/// The free coin gift's reminder notification, scheduled for the time the next gift is ready.
/// </summary>
public class CoinGift
{
	const int NOTIFICATION_ID = 1;

	private static CoinGift instance;

	public static CoinGift getInstance()
	{
		if (instance == null)
			instance = new CoinGift();
		return instance;
	}

	public void CancelNotification()
	{
		MGF.notifications.CancelNotification(NOTIFICATION_ID);
	}

	/// <summary>
	/// The ready time is kept in PlayerPrefs as UTC ticks; without one, the gift is a whole
	/// interval away from now.
	/// </summary>
	public void RescheduleNotification()
	{
		string ticks = PlayerPrefs.GetString(PlayerPrefsKeys.NextGiftTime);
		DateTime readyTime;
		if (ticks == string.Empty)
		{
			readyTime = DateTime.UtcNow.AddSeconds(Settings.GIFT_INTERVAL_SECONDS);
			PlayerPrefs.SetString(PlayerPrefsKeys.NextGiftTime, readyTime.Ticks.ToString());
		}
		else
		{
			readyTime = new DateTime(long.Parse(ticks), DateTimeKind.Utc);
		}

		int delayInSeconds = Math.Max(0, (int)(readyTime - DateTime.UtcNow).TotalSeconds);

		CancelNotification();
		MGF.notifications.ScheduleNotification(ScriptLocalization.Gift_Reminder, ScriptLocalization.gift_ready_text, NOTIFICATION_ID, delayInSeconds);
	}
}

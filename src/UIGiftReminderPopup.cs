/*
 * Handles the two buttons of a gift-reminder popup: each logs an analytics event, plays a click,
 * hides the popup and stores the notification choice; "no" also cancels the coin-gift notification
 * and "yes" requests notification permission.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGiftReminderPopup : MonoBehaviour 
{
    public static bool checkForNotificationPermisson = false;

	public void NoButtonPressed()
	{
		MGF.analytics.TrackEvent("Gift Reminder: No");

		SoundManager.instance.PlaySound(SoundManager.SND_Button1);

		GetComponent<UIBasicPopup>().Hide();
        
        PlayerPrefs.SetInt (PlayerPrefsKeys.ShowNotifications, 0);

		CoinGift.getInstance().CancelNotification();
	}

	public void YesButtonPressed()
	{
		MGF.analytics.TrackEvent("Gift Reminder: Yes");

		SoundManager.instance.PlaySound(SoundManager.SND_Button1);

		GetComponent<UIBasicPopup>().Hide();
        
        PlayerPrefs.SetInt (PlayerPrefsKeys.ShowNotifications, 1);

        MGF.notifications.RequestNotificationPermission();

        checkForNotificationPermisson = true;
	}
}

/*
 * Drives an options panel whose settings live in PlayerPrefs: sound mute, notifications, control
 * scheme and language, plus restoring purchases. Start caches scene objects by name, sets each
 * on/off button pair from the saved values and then hides the panel, so onOpen is what shows it.
 * Each toggle flips both its button pair and the stored value, then applies the change to sound,
 * notifications or the controls label. Restoring purchases shows a loader, waits for the restore
 * event and then writes unlocks for the purchased products into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using MobileGameFramework.Purchase;
using UnityEngine.SceneManagement;

public class UIOptions : MonoBehaviour
{
	GameObject 	Button_SoundOn;		
	GameObject 	Button_SoundOff;	
	GameObject 	Button_NotificationsOff;	
	GameObject 	Button_NotificationsOn;	

	Text		ControlsButtonText;
	
	GameObject OptionsHolder1;
	GameObject OptionsHolder2;
	
	UILoader	loader;

	// Use this for initialization
	void Start () 
	{
		// Hide Debug stuff!
		GameObject.Find("DebugButton").SetActive(false);
		GameObject.Find("Button_Restore").SetActive(false);


		//set visual mute state with the saved value
		Button_SoundOn = GameObject.Find("Button_SoundOn");
		Button_SoundOff = GameObject.Find("Button_SoundOff");
		Button_NotificationsOn = GameObject.Find("Button_NotificationsOn");
		Button_NotificationsOff = GameObject.Find("Button_NotificationsOff");
		OptionsHolder1 = GameObject.Find("OptionsHolder1");
		OptionsHolder2 = GameObject.Find("OptionsHolder2");

		ControlsButtonText = GameObject.Find("Button_Controls_Text").GetComponent<Text>();
		SetControlsText();

		
		loader = GameObject.Find("LoaderHolder").GetComponent<UILoader>();
		loader.Hide();
		
		// GetInt returns 0 for a missing key, so sound starts unmuted on a first run.
		bool isUnMuted = (PlayerPrefs.GetInt(PlayerPrefsKeys.MuteSound) == 0);	//0 is ON, 1 is OFF
		Button_SoundOn.SetActive(isUnMuted);
		Button_SoundOff.SetActive(!isUnMuted);

		// A missing key reads as 0, so notifications count as off until the player turns them on.
		bool isNotificationsOn = (PlayerPrefs.GetInt(PlayerPrefsKeys.ShowNotifications) == 1);
		Button_NotificationsOn.SetActive(isNotificationsOn);
		Button_NotificationsOff.SetActive(!isNotificationsOn);
		
		this.gameObject.SetActive(false);
	}

	private void SetControlsText()
	{
		// 0, which is also the value when the key is unset, means touch; any other value shows
		// buttons.
		if (PlayerPrefs.GetInt(PlayerPrefsKeys.UseButtonControls) == 0)
		{
			ControlsButtonText.text = ScriptLocalization.Controls + ":\n" + ScriptLocalization.Touch;
		}
		else
		{	
			ControlsButtonText.text = ScriptLocalization.Controls + ":\n" + ScriptLocalization.Buttons;
		}
	}

	public void onOpen()
	{
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		this.gameObject.SetActive(true);
		OptionsHolder1.SetActive(true);
		OptionsHolder2.SetActive(false);

		SetControlsText();
	}

	public void onClose()
	{
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		this.gameObject.SetActive(false);
	}

	public void onToggleSound()
	{	
		// The visible button, not the stored value, decides the current state.
		if (Button_SoundOn.activeInHierarchy == true)
		{			
			Button_SoundOn.SetActive(false);
			Button_SoundOff.SetActive(true);			
			PlayerPrefs.SetInt(PlayerPrefsKeys.MuteSound,1);	
			SoundManager.instance.ChangeVolumeAll(0.0f);
		}
		else
		{			
			Button_SoundOn.SetActive(true);
			Button_SoundOff.SetActive(false);
			PlayerPrefs.SetInt(PlayerPrefsKeys.MuteSound,0);	
			SoundManager.instance.ChangeVolumeAll(1.0f);
			// The click plays only after the volume is back to 1, so it can be heard; the mute
			// branch plays no click.
			SoundManager.instance.PlaySound(SoundManager.SND_Button1);
			
		}
	}
	
	public void ResetCharacters()
	{		
		CharacterUnlocker.instance.ResetCharacters();		
	}

	public void OnToggleNotifications()
	{
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		if (Button_NotificationsOn.activeInHierarchy == true)
		{
			Button_NotificationsOn.SetActive(false);
			Button_NotificationsOff.SetActive(true);
			// Turning off stores 0 and cancels pending notifications; turning on asks for
			// permission before rescheduling.
			PlayerPrefs.SetInt(PlayerPrefsKeys.ShowNotifications,0);
			//cancel any pending notifications
			CoinGift.getInstance().CancelNotification();
		}
		else
		{
			Button_NotificationsOn.SetActive(true);
			Button_NotificationsOff.SetActive(false);
			PlayerPrefs.SetInt(PlayerPrefsKeys.ShowNotifications,1);
			//schedule any cancelled notifications
			MGF.notifications.RequestNotificationPermission();
			CoinGift.getInstance().RescheduleNotification();
		}
	}

	//Languages
	public void OnLanguage()
	{	
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		// Swaps to the second page, which holds the language choices; Reset swaps back.
		OptionsHolder2.SetActive(true);
		OptionsHolder1.SetActive(false);
	}

	public void OnLang_English()
	{	
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		LocalizationManager.CurrentLanguage = "English";
		Reset();
	}

	public void OnLang_German()
	{			
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		LocalizationManager.CurrentLanguage = "German";
		Reset();
	}

	public void OnLang_French()
	{	
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		LocalizationManager.CurrentLanguage = "French";
		Reset();
	}

	public void OnLang_Spanish()
	{	
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		LocalizationManager.CurrentLanguage = "Spanish";
		Reset();
	}

	public void OnRestore()
	{	
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		loader.Show();



		// The handler is attached before the restore starts so the event is not missed, and
		// RestoreDone detaches it again.
		MGF.purchase.OnPurchaseRestoredEvent += RestoreDone;
		MGF.purchase.RestorePurchases();
	}

	public void ChangeControlsButtonsPressed()
	{	
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		if (PlayerPrefs.GetInt(PlayerPrefsKeys.UseButtonControls) == 0)
		{
			// Flips 0 to 1 and any other value to 0, then refreshes the label.
			PlayerPrefs.SetInt(PlayerPrefsKeys.UseButtonControls, 1);
		}
		else
		{	
			PlayerPrefs.SetInt(PlayerPrefsKeys.UseButtonControls, 0);
		}

		SetControlsText();
	}

	private void RestoreDone()
	{		
		MGF.purchase.OnPurchaseRestoredEvent -= RestoreDone;		
		loader.Hide();
		
		PurchaseProduct[] res = MGF.purchase.GetProducts();
		foreach (PurchaseProduct p in res)
		{
		    if  (p.isPurchased)
			{
				//since any unlock by this particular product has already been purchased before
				//I don't have to worry about not being able to reset per product like I would have been if some don't have ads-removable at the least
				if (p.id == "StarterBundle")
				{
					// Only a bundle not yet recorded as purchased is marked purchased and
					// unopened, so a bundle the player already opened is not offered again.
					if (PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundlePurchased) == 0)
					{
						PlayerPrefs.SetInt(PlayerPrefsKeys.StarterBundlePurchased,1);
						PlayerPrefs.SetInt(PlayerPrefsKeys.StarterBundleOpened,0);
					}
				}
				else if (p.id == "GoldenBundle")
				{
					if (PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundlePurchased) == 0)
					{
						PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenBundlePurchased,1);
						PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenBundleOpened,0);
					}
				}
				else if (p.id == "GoldenMonkey")
				{
					// The character at key suffix 2 is unlocked and its powerup activated only the
					// first time.
					if (PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + "2") == 0)
					{				
						PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + "2", 1);
						PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_GOLDEN_MONKEY);
					}
				}
				else
				{				
					// Other products map to a character index; if the map gave 3, the key becomes
					// UnlockedChar followed by 3.
					var index = CharacterInfo.ShopIDToPlayerPrefsKey[p.id];
					PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + index, 1);					
				}
		    }			                       			
		}		
		
		
		// For now to reselect your current character, with the new ones unlocked, we'll just restart the scene
		if (SceneManager.GetActiveScene().name == "CharacterSelection")		
			SceneManager.LoadScene("CharacterSelection"); //Need to reload scene to show updated buttons
	}
	
	//Studio links
	public void OnElvaRio()
	{			
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		Application.OpenURL("http://www.examplestudio.example");
	}
	
	public void OnFacebook()
	{			
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}
	
	public void OnTwitter()
	{		
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	// Update language
	private void Reset()
	{
		// Reinitialises the character data, returns to the first page and rewrites the controls
		// label in the new language.
		CharacterInfo.Init();
		this.gameObject.SetActive(true);
		OptionsHolder1.SetActive(true);
		OptionsHolder2.SetActive(false);

		SetControlsText();
	}


}

/*
 * Drives one shop entry that holds either a character holder or a bundle chest on the same object,
 * and passes focus, select and buy actions to whichever is present, checking the character first.
 * Buying either reopens a bundle that was bought but not yet opened in the OpenBundle scene, or
 * subscribes three handlers to the MGF purchase events and starts a store purchase. Whichever
 * handler runs first removes all three and calls PurchaseDone on the shop. A completed character
 * purchase saves the unlock and updates achievements and tracking, while a completed bundle
 * purchase records it in PlayerPrefs and loads the bundle scene.
 */
using UnityEngine;
using MobileGameFramework.Purchase;
using System.Linq;
using MobileGameFramework.Analytics;

public class UIShopItem : MonoBehaviour {

	public bool isSpecialItem = false;
	public int specialItemID = 0;
	public string shopItemID;

	private UICharHolder charHolder;
	private UIBundleChest bundleChest;
	private UIShop shop;

	private void Awake() {

		charHolder = GetComponent<UICharHolder>();
		bundleChest = GetComponent<UIBundleChest>();

		// The shop is found by the object name "Shop", so that object must exist when this item
		// wakes.
		shop = GameObject.Find("Shop").GetComponent<UIShop>();

		// Get correct itemID for each char
		if(shopItemID == "char") {
			// Takes the key of the first entry whose value equals the charID as text; if nothing
			// matches, FirstOrDefault gives a default pair and shopItemID becomes null.
			shopItemID = CharacterInfo.ShopIDToPlayerPrefsKey.FirstOrDefault(x => x.Value == charHolder.charID.ToString()).Key;
		}
		
	}

	/// <summary>
	/// A chest only reacts when the object has no UICharHolder.
	/// </summary>
	public void GetFocus(bool instant = false) {
		if(charHolder != null) {
			charHolder.ZoomIn(instant);
		} else if(bundleChest != null) {
			bundleChest.Open();
		}
	}

	public void LoseFocus(bool instant = false) {
		if(charHolder != null) {
			charHolder.ZoomOut(instant);
		} else if(bundleChest != null) {
			bundleChest.Close();
		}
	}

	public void Select() {
		if(charHolder != null) {
			charHolder.Select();
		} else if(bundleChest != null) {
			bundleChest.Select();
		}
	}

	/// <summary>
	/// bundleID 1 means the starter bundle and 2 the golden one; for example, Buy(2) with
	/// GoldenBundlePurchased 1 and GoldenBundleOpened 0 opens the bundle without a new charge, and
	/// any other case goes on to a store purchase.
	/// </summary>
	public void Buy(int bundleID = 0) {

		// Special bundle
		if(bundleChest != null) {
			if(PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundlePurchased) == 1 && PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundleOpened) == 0 && bundleID == 1) {
				UIOpenBundle.IS_GOLDEN_BUNDLE = false;
    			UnityEngine.SceneManagement.SceneManager.LoadScene("OpenBundle");
    			return;
			} else if(PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundlePurchased) == 1 && PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundleOpened) == 0 && bundleID == 2) {
				UIOpenBundle.IS_GOLDEN_BUNDLE = true;
    			UnityEngine.SceneManagement.SceneManager.LoadScene("OpenBundle");
    			return;
			}
		}


		// The handlers are added before BuyProduct so that any result it raises reaches this item.
		MGF.purchase.OnProductPurchasedEvent += OnProductPurchased;
		MGF.purchase.OnPurchaseDeferredEvent += OnPurchaseDeferred;
		MGF.purchase.OnProductPurchasedFailedEvent += OnProductPurchasedFailed;
		MGF.purchase.BuyProduct(shopItemID);
	}

	public void Unlock() {
		charHolder.ShowUnlockAnimation();
	}


	private void OnProductPurchased(PurchaseEvent e) {
		
		MGF.purchase.OnProductPurchasedEvent -= OnProductPurchased;
		MGF.purchase.OnPurchaseDeferredEvent -= OnPurchaseDeferred;
		MGF.purchase.OnProductPurchasedFailedEvent -= OnProductPurchasedFailed;

		if(charHolder != null) {

			// Unlock and animate character
			charHolder.ShowUnlockAnimation();
			// The unlock flag key is UnlockedChar with the charID appended, so charID 2 writes to
			// UnlockedChar + "2".
			PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + charHolder.charID, 1);

			// Upadte achievement
			MGF.achievements.UpdateAchievement("characters_2", CharacterUnlocker.instance.CharsCollectedCount() / Settings.ACHIEVEMENT_CHARACTERS_UNLOCKED_1 * 100d);
			MGF.achievements.UpdateAchievement("characters_3", CharacterUnlocker.instance.CharsCollectedCount() / Settings.ACHIEVEMENT_CHARACTERS_UNLOCKED_2 * 100d);
			MGF.achievements.UpdateAchievement("characters_4", CharacterUnlocker.instance.CharsCollectedCount() / Settings.ACHIEVEMENT_CHARACTERS_UNLOCKED_3 * 100d);
			
			// Tracking
			MGF.analytics.TrackEvent("CharacterUnlocked", new System.Collections.Generic.Dictionary<string, object>{
				{"sessions", PlayerPrefs.GetInt(PlayerPrefsKeys.SessionCount)},
				{"unlockedCharacters", CharacterUnlocker.instance.CharsCollectedCount()},
				{"highscore", PlayerPrefs.GetInt(PlayerPrefsKeys.TopScore)}
			}); 

			
			// Check if character was Golden Monkey
			GameObject.Find("Shop").GetComponent<UIShop>().CheckPlayBuyButton(charHolder.charID);
			// charID 2 also turns on the golden monkey powerup and hides its popup if that popup
			// is in the scene.
			if(charHolder.charID == 2) {
				PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_GOLDEN_MONKEY);

				if(GameObject.Find("Popup_GoldenMonkey"))
					GameObject.Find("Popup_GoldenMonkey").GetComponent<UIBasicPopup>().Hide();
			}

			shop.PurchaseDone();

		} else if(bundleChest != null) {

			shop.PurchaseDone();
			// specialItemID 2 marks the golden bundle, and any other value is treated as the
			// starter bundle.
			UIOpenBundle.IS_GOLDEN_BUNDLE = specialItemID == 2;

			if(UIOpenBundle.IS_GOLDEN_BUNDLE) {
				// Purchased is set to 1 and Opened is reset to 0, so a later Buy opens this bundle
				// again without charging.
				PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenBundlePurchased, 1);
				PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenBundleOpened, 0);
			} else {
				PlayerPrefs.SetInt(PlayerPrefsKeys.StarterBundlePurchased, 1);
				PlayerPrefs.SetInt(PlayerPrefsKeys.StarterBundleOpened, 0);
			}

			UnityEngine.SceneManagement.SceneManager.LoadScene("OpenBundle");
		}
	}

	/// <summary>
	/// A deferred purchase grants nothing; it only removes the handlers and calls PurchaseDone.
	/// </summary>
	private void OnPurchaseDeferred(PurchaseEvent e) {

		MGF.purchase.OnProductPurchasedEvent -= OnProductPurchased;
		MGF.purchase.OnPurchaseDeferredEvent -= OnPurchaseDeferred;
		MGF.purchase.OnProductPurchasedFailedEvent -= OnProductPurchasedFailed;

		shop.PurchaseDone();
	}

	/// <summary>
	/// A failed purchase is handled the same way as a deferred one.
	/// </summary>
	private void OnProductPurchasedFailed(PurchaseFailedEvent e) {
		
		MGF.purchase.OnProductPurchasedEvent -= OnProductPurchased;
		MGF.purchase.OnPurchaseDeferredEvent -= OnPurchaseDeferred;
		MGF.purchase.OnProductPurchasedFailedEvent -= OnProductPurchasedFailed;
		
		shop.PurchaseDone();
	}
}

/*
 * Drives the character shop screen, a horizontally scrolled strip of shop items under `content`.
 * `Start` sets up the scene: it finds the UI objects by name, sets the labels of the three
 * purchase popups, collects the items, and scrolls to the selected character. `Update` then moves
 * focus to whichever item sits near the horizontal centre. `CheckPlayBuyButton` sets which action
 * buttons are visible for the focused entry, and `currSpecialItemID` carries its result to the
 * info popup. Leaving the shop by Back or Play fades to black and then loads the Game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIShop : MonoBehaviour
{
    public GameObject content;
    
    GameObject ButtonPlay;
    GameObject ButtonBuy;
    GameObject ButtonInfo;
    GameObject ButtonShare;
    GameObject ButtonFacebook;
    GameObject ButtonTwitter;
    GameObject gameLogo;
    GameObject ButtonBack;
    GameObject BlackFader;
    Text priceText;
    private GameObject Text_Char_Count_Current;
    private GameObject Text_Char_Count_Max;

    List<UIShopItem> shopItems;
    /// <summary>
    /// Starts as the item picked by `MoveToItem` in `Start`, so `Update` can call `LoseFocus` on it
    /// before any item has been compared.
    /// </summary>
    UIShopItem shopItemInFocus;

    Text charNameText;
    /// <summary>
    /// Written by `CheckPlayBuyButton` for special items and read by `InfoButtonPressed`. The
    /// values are 1 for the starter bundle, 2 for the golden bundle, 3 for the golden monkey and 4
    /// for the bonus characters; any other value opens no popup.
    /// </summary>
    int currSpecialItemID = 0;

    UIBasicPopup popupGoldenMonkey;
    UIBasicPopup popupBundle1;
    UIBasicPopup popupBundle2;
    UIBasicPopup popupBonusCharacters;

    GameObject buyGoldenMonkeyButton;
    GameObject buyStarterBundleButton;
    GameObject buyGoldenBundleButton;

    private int numberOfChests = 2;
    private UILoader loader;
    
    private Camera screenshotCamera;

    bool isAskingForPermission;

    /// <summary>
    /// Set from outside before the shop loads. `Start` makes this character the selection, and
    /// `MoveToItem` unlocks it and resets the field to 0, so the unlock happens once.
    /// </summary>
    public static int unlockCharIDOnStartup = 0;

    /// <summary>
    /// Marks characters 0 and 1 as unlocked on every load. Character 0 is the entry whose name
    /// shows as Random.
    /// </summary>
    void Awake()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + "1", 1);
        PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + "0", 1);
    }

    void Start()
    {
        GameObject.Find("bg_center").SetActive(false);
        GameObject.Find("bg_center_screenshot").SetActive(false);
        ButtonPlay = GameObject.Find("ButtonPlay");
        ButtonBuy = GameObject.Find("ButtonBuy");
        ButtonFacebook = GameObject.Find("ButtonFacebook");
        ButtonTwitter = GameObject.Find("ButtonTwitter");
        ButtonInfo = GameObject.Find("ButtonInfo");
        ButtonShare = GameObject.Find("ButtonShare");
        gameLogo = GameObject.Find("Logo");
        ButtonBack = GameObject.Find("ButtonBack");
        BlackFader = GameObject.Find("Blackfader");
        loader = GameObject.Find("LoaderHolderShop").GetComponent<UILoader>();

        priceText = GameObject.Find("ButtonBuy/Text").GetComponent<UnityEngine.UI.Text>();
        Text_Char_Count_Current = GameObject.Find("Text_Char_Count_Current");
        Text_Char_Count_Max = GameObject.Find("Text_Char_Count_Max");
        charNameText = GameObject.Find("TextCharName").GetComponent<UnityEngine.UI.Text>();

        popupGoldenMonkey = GameObject.Find("Popup_GoldenMonkey").GetComponent<UIBasicPopup>();
        popupBundle1 = GameObject.Find("Popup_Bundle1").GetComponent<UIBasicPopup>();
        popupBundle2 = GameObject.Find("Popup_Bundle2").GetComponent<UIBasicPopup>();
        popupBonusCharacters = GameObject.Find("Popup_BonusCharacters").GetComponent<UIBasicPopup>();

        screenshotCamera = GameObject.Find("ScreenshotCamera").GetComponent<Camera>();

        buyGoldenMonkeyButton = popupGoldenMonkey.transform.Find("ButtonBuyGM").gameObject;
        buyStarterBundleButton = popupBundle1.transform.Find("ButtonBuyBundle1").gameObject;
        buyGoldenBundleButton = popupBundle2.transform.Find("ButtonBuyBundle2").gameObject;

        // Each of the three purchase popups follows a similar pattern. If the item is owned and
        // used, its button reads Purchased and is disabled. If the store is ready, the button
        // shows the product price, and otherwise it is hidden. For the two bundles, bought but not
        // yet opened gives an open label.
        if (PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY))
        {
            buyGoldenMonkeyButton.GetComponent<Button>().interactable = false;
            buyGoldenMonkeyButton.transform.Find("Text").GetComponent<Text>().text = I2.Loc.ScriptLocalization.Purchased;
        }
        else
        {
            if (MGF.purchase.isReady)
            {
                MobileGameFramework.Purchase.PurchaseProduct productGM = MGF.purchase.GetPurchaseProduct("GoldenMonkey");
                buyGoldenMonkeyButton.transform.Find("Text").GetComponent<Text>().text = productGM.price;
            }
            else
            {
                buyGoldenMonkeyButton.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundlePurchased) == 1 && PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundleOpened) == 0)
        {
            buyStarterBundleButton.transform.Find("Text").GetComponent<Text>().text = I2.Loc.ScriptLocalization.open;
        }
        else if (PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundlePurchased) == 1 && PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundleOpened) == 1)
        {
            buyStarterBundleButton.transform.Find("Text").GetComponent<Text>().text = I2.Loc.ScriptLocalization.Purchased;
            buyStarterBundleButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            if (MGF.purchase.isReady)
            {
                MobileGameFramework.Purchase.PurchaseProduct product = MGF.purchase.GetPurchaseProduct("StarterBundle");
                buyStarterBundleButton.transform.Find("Text").GetComponent<Text>().text = product.price;
            }
            else
            {
                buyStarterBundleButton.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundlePurchased) == 1 && PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundleOpened) == 0)
        {
            buyGoldenBundleButton.transform.Find("Text").GetComponent<Text>().text = I2.Loc.ScriptLocalization.open;
        }
        else if (PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundlePurchased) == 1 && PlayerPrefs.GetInt(PlayerPrefsKeys.GoldenBundleOpened) == 1)
        {
            buyGoldenBundleButton.transform.Find("Text").GetComponent<Text>().text = I2.Loc.ScriptLocalization.Purchased;
            buyGoldenBundleButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            if (MGF.purchase.isReady)
            {
                MobileGameFramework.Purchase.PurchaseProduct product = MGF.purchase.GetPurchaseProduct("GoldenBundle");
                buyGoldenBundleButton.transform.Find("Text").GetComponent<Text>().text = product.price;
            }
            else
            {
                buyGoldenBundleButton.SetActive(false);
            }
        }

        charNameText.text = string.Empty;
        popupGoldenMonkey.Hide();
        popupBundle1.Hide();
        popupBundle2.Hide();
        popupBonusCharacters.Hide();
        loader.Hide();
        screenshotCamera.gameObject.SetActive(false);

        // Asks the store to initialise again only when there is network access, since a failed
        // store leaves the buy buttons hidden.
        if (!MGF.purchase.isReady && Application.internetReachability != NetworkReachability.NotReachable)
        {
            MGF.purchase.RetryInit();
        }

        // Every direct child of `content` is expected to carry a `UIShopItem`, and list order
        // matches the scroll order that `MoveToItem` relies on.
        shopItems = new List<UIShopItem>();
        foreach (Transform child in content.transform)
        {
            shopItems.Add(child.gameObject.GetComponent<UIShopItem>());
        }

        // Selection is saved before the search below, so the loop finds the newly unlocked
        // character and focuses it.
        if (UIShop.unlockCharIDOnStartup != 0)
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.SelectedPlayerID, UIShop.unlockCharIDOnStartup);

            // Reports collection progress to three achievements as the collected count divided by
            // each threshold and scaled to 100.
            MGF.achievements.UpdateAchievement("characters_2", CharacterUnlocker.instance.CharsCollectedCount() / Settings.ACHIEVEMENT_CHARACTERS_UNLOCKED_1 * 100d);
            MGF.achievements.UpdateAchievement("characters_3", CharacterUnlocker.instance.CharsCollectedCount() / Settings.ACHIEVEMENT_CHARACTERS_UNLOCKED_2 * 100d);
            MGF.achievements.UpdateAchievement("characters_4", CharacterUnlocker.instance.CharsCollectedCount() / Settings.ACHIEVEMENT_CHARACTERS_UNLOCKED_3 * 100d);

            MGF.analytics.TrackEvent("CharacterUnlocked", new Dictionary<string, object>() {
                { "sessions",  PlayerPrefs.GetInt(PlayerPrefsKeys.SessionCount)},
                { "unlockedCharacters",  CharacterUnlocker.instance.CharsCollectedCount()},
                { "highscore",  PlayerPrefs.GetInt(PlayerPrefsKeys.TopScore)}
            });
        }

        // `i` is the 1-based position that `MoveToItem` expects. If the third item holds the
        // selected charID, the loop breaks with i = 3. If no item matches, i ends at the item
        // count, so the last item is focused.
        int i = 0;
        foreach (UIShopItem shopItem in shopItems)
        {
            i++;

            if (shopItem.gameObject.GetComponent<UICharHolder>() != null)
            {
                if (shopItem.gameObject.GetComponent<UICharHolder>().charID == PlayerPrefs.GetInt(PlayerPrefsKeys.SelectedPlayerID))
                {
                    break;
                }
            }
        }

        MoveToItem(i);

        Text_Char_Count_Current.GetComponent<Text>().text = CharacterUnlocker.instance.CharsCollectedCount().ToString();
        Text_Char_Count_Max.GetComponent<Text>().text = "/" + Settings.CHARACTER_COUNT;
        // The fader is faded out and then deactivated by `HideFader` after the same duration.
        RCTween.FadeOut(BlackFader, Settings.BLACKFADER_FADE_SPEED, 0f, "linear");
        StartCoroutine(HideFader(Settings.BLACKFADER_FADE_SPEED));
    }

    IEnumerator HideFader(float delay)
    {
        yield return new WaitForSeconds(delay);
        BlackFader.SetActive(false);
    }

    /// <summary>
    /// Focus follows the scroll. The first item whose world x is within 1.5 of zero takes focus
    /// from the previous one, and the name label is refreshed for character holders.
    /// </summary>
    void Update()
    {
        foreach (UIShopItem shopItem in shopItems)
        {
            if (Mathf.Abs(shopItem.gameObject.transform.position.x) < 1.5f && shopItemInFocus != shopItem)
            {
                shopItemInFocus.LoseFocus();
                shopItemInFocus = shopItem;
                shopItem.GetFocus();

                if (shopItem.gameObject.GetComponent<UICharHolder>() != null)
                {
                    if (shopItem.gameObject.GetComponent<UICharHolder>().charID != 0)
                    {
                        // CharNames is indexed from zero while charID 0 means Random, so id 5
                        // reads CharNames[4].
                        charNameText.text = CharacterInfo.CharNames[shopItem.gameObject.GetComponent<UICharHolder>().charID - 1];
                    }
                    else
                    {
                        charNameText.text = I2.Loc.ScriptLocalization.Random;
                    }
                }
            }
        }

        // Once the focused item has drifted to x of 3.5 or more, it gets `LoseFocus(true)` while
        // staying the tracked item until another comes near the centre.
        if (shopItemInFocus.gameObject.transform.position.x >= 3.5f)
        {
            shopItemInFocus.LoseFocus(true);
        }
    }

    /// <summary>
    /// Fades the black overlay to full alpha, and `LoadSceneAfterFade` runs on completion. Both
    /// Back and Play therefore end in the Game scene.
    /// </summary>
    void ShowFader()
    {
        BlackFader.SetActive(true);
        RCTweenObject tweenObjectRestart = new RCTweenObject(RCTween.NULL, RCTween.NULL, RCTween.NULL, Settings.BLACKFADER_FADE_SPEED, 0f, "linear", true);
        tweenObjectRestart.alpha = 1f;
        tweenObjectRestart.oncomplete = LoadSceneAfterFade;
        tweenObjectRestart.oncompletetarget = this.gameObject;
        RCTween.FadeTo(BlackFader, tweenObjectRestart);
    }

    private void LoadSceneAfterFade()
    {
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// `id` is 1-based. The focused item must have a `UICharHolder`, because its charID is read
    /// without a null check.
    /// </summary>
    void MoveToItem(int id)
    {
        shopItemInFocus = shopItems [id - 1];
		shopItemInFocus.GetFocus(true);
        if (shopItemInFocus.gameObject.GetComponent<UICharHolder>().charID != 0)
        {
            charNameText.text = CharacterInfo.CharNames[shopItemInFocus.gameObject.GetComponent<UICharHolder>().charID - 1];
        }
        else
        {
            charNameText.text = I2.Loc.ScriptLocalization.Random;
        }

        if (UIShop.unlockCharIDOnStartup != 0)
        {
            // Persists the pending unlock, plays the item's unlock, and clears the static so a
            // later visit does not repeat it.
            PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + UIShop.unlockCharIDOnStartup, 1);
            shopItemInFocus.Unlock();
            UIShop.unlockCharIDOnStartup = 0;
        }

        // Places `content` so that item `id` is centred, with items 100 units apart. For id 1 x is
        // 3090, and for id 3 x is 3090 - 200 = 2890.
        System.Single shopItemPosition = 3090f - (100f * (id - 1));
        content.transform.localPosition = new Vector3(shopItemPosition, content.transform.localPosition.y, content.transform.localPosition.z);
    }

    public void BackButtonPressed()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);

        ShowFader();
    }

    public void PlayButtonPressed()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);

        // The focused item is told it is chosen before the fade starts, so the choice is made
        // before the scene change.
        shopItemInFocus.Select();
        ShowFader();
    }

    /// <summary>
    /// The loader stays visible until `PurchaseDone` hides it. A nonzero `bundleID` is passed to
    /// the item's bundle purchase overload.
    /// </summary>
    public void BuyButtonPressed(int bundleID = 0)
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);

        loader.Show();

        if (bundleID != 0) {
            shopItemInFocus.Buy(bundleID);
        } else {
            shopItemInFocus.Buy();
        }
    }
	
	/// <summary>
	/// Opens the studio's Facebook page and grants the Facebook gift character at once. It does not
	/// wait for any confirmation from the page.
	/// </summary>
	public void FacebookButtonPressed()
	{
        MGF.analytics.TrackEvent("Shop: FB Button Pressed");

        Application.OpenURL("https://www.facebook.com/examplestudio/");
		
		PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + Settings.FACEBOOK_GIFT_CHARACTER, 1);
		// After 0.05 s the counter is refreshed and the focused character holder plays its unlock
		// animation. This is the item whose Facebook button was shown.
		StartCoroutine(UnlockGiftCharacterWithDelay(0.05f));
	}
	
	/// <summary>
	/// Works the same way as `FacebookButtonPressed`, using the Twitter page and the Twitter gift
	/// character.
	/// </summary>
	public void TwitterButtonPressed()
	{
        MGF.analytics.TrackEvent("Shop: Twitter Button Pressed");

        Application.OpenURL("https://twitter.com/examplestudio");
		
		PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + Settings.TWITTER_GIFT_CHARACTER, 1);
		StartCoroutine(UnlockGiftCharacterWithDelay(0.05f));
	}
	
	IEnumerator UnlockGiftCharacterWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		Text_Char_Count_Current.GetComponent<Text>().text = CharacterUnlocker.instance.CharsCollectedCount().ToString();
		shopItemInFocus.gameObject.GetComponent<UICharHolder>().ShowUnlockAnimation();
	}
	
    /// <summary>
    /// Hides the loader shown by `BuyButtonPressed` and refreshes the collected count, which may
    /// have grown from the purchase.
    /// </summary>
    public void PurchaseDone()
    {
        loader.Hide();
        Text_Char_Count_Current.GetComponent<Text>().text = CharacterUnlocker.instance.CharsCollectedCount().ToString();
    }

    public void InfoButtonPressed()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);

        switch (currSpecialItemID)
        {
            case 1:
                popupBundle1.Show();
                break;
            case 2:
                popupBundle2.Show();
                break;
            case 3:
                popupGoldenMonkey.Show();
                break;
            case 4:
                popupBonusCharacters.Show();
                break;
            default:
                break;
        }
    }

    public void ShareButtonPressed()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);
        MakeScreenshot();
    }

    /// <summary>
    /// Copies the current name into the screenshot label and prepares the focused character. It
    /// then renders the screenshot camera into a screen-sized texture with a 24-bit depth buffer.
    /// </summary>
    void MakeScreenshot()
    {
        GameObject.Find("TextCharNameScreenshot").GetComponent<Text>().text = charNameText.text;

        shopItemInFocus.gameObject.GetComponent<UICharHolder>().PrepareForScreenshot();

        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        screenshotCamera.gameObject.SetActive(true);
        screenshotCamera.targetTexture = rt;
        screenshotCamera.Render();
        screenshotCamera.Render();

        StartCoroutine(ShareScreenshot(rt));
    }

    /// <summary>
    /// Waits until the end of the frame before reading the texture. The texture is then destroyed
    /// and the camera turned off, so each share makes and frees its own texture.
    /// </summary>
    IEnumerator ShareScreenshot(RenderTexture rt)
    {
        yield return new WaitForEndOfFrame();

        Texture2D screenshot = null;
        screenshot = ScreenshotTool.instance.TakeScreenshot(rt);

        screenshotCamera.targetTexture = null;
        Destroy(rt);
        screenshotCamera.gameObject.SetActive(false);

        string shareText = I2.Loc.ScriptLocalization.share_character_text;
        // The localized template holds a `[name]` placeholder that is replaced with the focused
        // character's name before the hashtag and link are appended.
        shareText = shareText.Replace("[name]", charNameText.text);
        shareText = shareText + " #ruinsahead";
        MGF.sharing.ShareTextAndImage("Ruins Ahead", shareText + "\nhttp://examplestudio.example/ruinsahead", screenshot);
    }

    /// <summary>
    /// Picks the buttons for an entry. An unlocked character shows Play, and Share unless it is id
    /// 0 (Random). Any call with a non-null `shopItem` that is not an unlocked character takes the
    /// special-item branch, which shows only Info. A locked character without `shopItem` shows the
    /// Facebook or Twitter button for its gift character, and otherwise shows Buy when the store is
    /// ready.
    /// </summary>
    public void CheckPlayBuyButton(int id, UIShopItem shopItem = null)
    {
		bool isCharacter = true;
		// Passing id -1 together with an item marks a special entry, so the unlocked-character
		// test below can never hold for it.
		if (id == -1 && shopItem != null) {
			isCharacter = false;
		}
		
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + id) == 1 && isCharacter)
        {
            ButtonPlay.SetActive(true);
            ButtonBuy.SetActive(false);
            ButtonFacebook.SetActive(false);
            ButtonTwitter.SetActive(false);
            ButtonInfo.SetActive(false);

            if (id != 0)
            {
                ButtonShare.SetActive(true);
            }
            else
            {
                ButtonShare.SetActive(false);
            }
        }
        else
        {
            if (shopItem != null)
            {
                currSpecialItemID = shopItem.specialItemID;

                ButtonPlay.SetActive(false);
                ButtonBuy.SetActive(false);
                ButtonFacebook.SetActive(false);
                ButtonTwitter.SetActive(false);
                ButtonInfo.SetActive(true);
                ButtonShare.SetActive(false);

                // Only the two bundles rename the label. Other special items keep whatever name
                // was already shown.
                switch (shopItem.specialItemID)
                {
                    case 1:
                        charNameText.text = I2.Loc.ScriptLocalization.Starter_Bundle;
                        break;
                    case 2:
                        charNameText.text = I2.Loc.ScriptLocalization.Golden_Bundle;
                        break;
                }


            }
            else
            {
                ButtonBuy.SetActive(false);
                ButtonFacebook.SetActive(false);
                ButtonTwitter.SetActive(false);

                if (id == Settings.FACEBOOK_GIFT_CHARACTER)
                {
                    ButtonFacebook.SetActive(true);
                }
                else if (id == Settings.TWITTER_GIFT_CHARACTER)
                {
                    ButtonTwitter.SetActive(true);
                }
                else if (MGF.purchase.isReady)
                {
                    ButtonBuy.SetActive(true);
                }

                ButtonPlay.SetActive(false);
                ButtonInfo.SetActive(false);
                ButtonShare.SetActive(false);

                // Buy is disabled while the store is not ready, and its price text is only written
                // when the product lookup succeeds.
                if (MGF.purchase.isReady)
                {
                    ButtonBuy.GetComponent<Button>().interactable = true;

                    MobileGameFramework.Purchase.PurchaseProduct product = MGF.purchase.GetPurchaseProduct(shopItemInFocus.shopItemID);
                    if (product != null)
                    {
                        // Only USD prices get a sign prefix. A product priced at 0.99 in USD shows
                        // as $0.99, while any other currency shows the bare price.
                        string currencySign = product.currency == "USD" ? "$" : string.Empty;

                        ButtonBuy.transform.Find("Text").gameObject.GetComponent<Text>().text = currencySign + string.Empty + product.price;
                    }
                }
                else
                {
                    ButtonBuy.GetComponent<Button>().interactable = false;
                }
            }
        }
    }
}

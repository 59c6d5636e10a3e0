/*
 * Drives the character shop, bundle opening, chest picking and options screens through the test
 * host, then asserts on active objects, label texts, PlayerPrefs and the active scene. Each scene
 * is built fresh with Random seeded to 1 and prefs preset, so random picks repeat from run to run.
 * Focus scrolls the shop to a slot, and ActiveButtons, Collected and Unlocked read the resulting
 * state. OpenBundleSteps and ChestReward turn what a scene shows into short words that a test
 * compares with an expected string. Payments and ads go through the ServiceHost flags that tests
 * set, and Dispose puts the language back to English after each test.
 */
using System;
using System.Linq;
using I2.Loc;
using MobileGameFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestScene;

/// <summary>The character shop, bundle opening, chest picking and options screens, and CharacterUnlocker.</summary>
public class ShopTests : IDisposable
{
	/// <summary>
	/// Looked up on every access, so after a scene reload it returns the new scene's shop.
	/// </summary>
	static UIShop Shop { get { return Get<UIShop>("Shop"); } }

	/// <summary>A fresh scene on that platform after its first frame (or only its starts); prefs set before it is built.</summary>
	static void Load(string scene, string platform, bool firstFrame, params (string key, int value)[] prefs)
	{
		// Seeding before the scene is built keeps chest and bundle picks the same on every run.
		UnityEngine.Random.InitState(1);
		TestScene.Load(scene, platform, prefs);
		// With firstFrame false only the Start calls run, so a test can see the screen before its
		// first update.
		if (firstFrame) EngineHost.Frame();
		else EngineHost.RunStarts();
	}

	static void Load(string scene, params (string key, int value)[] prefs) { Load(scene, CurrentPlatform.EDITOR, true, prefs); }

	public void Dispose()
	{
		// xUnit calls Dispose after each test, undoing the language change made in
		// OptionsLanguageAndControls.
		LocalizationManager.CurrentLanguage = "English";
	}

	/// <summary>Drags the shop's content so that slot k (1-based: the random pick, characters 1 to 59, the bundles) is centred.</summary>
	static void Focus(int slot)
	{
		// Slot 1 sits at x 3090 and each later slot is 100 further left: slot 2 gives 2990 and
		// slot 61 gives -2910.
		Obj("Content").transform.localPosition = new Vector3(3090f - 100f * (slot - 1), 0f, 0f);
		// Half a second lets the shop react to the new position and update its focus, label and
		// buttons.
		EngineHost.Run(0.5f);
	}

	static string ActiveButtons()
	{
		// The order of this array fixes the order of the joined result, for example "ButtonPlay
		// ButtonShare".
		string[] buttons = { "ButtonPlay", "ButtonBuy", "ButtonFacebook", "ButtonTwitter", "ButtonInfo", "ButtonShare" };
		return string.Join(" ", buttons.Where(b => Obj(b).activeSelf));
	}

	/// <summary>Unlocks characters from 1 up until only that many a chest or bundle can give are left locked.</summary>
	static void LeaveLocked(int locked)
	{
		// The loop stops as soon as the locked count falls to the target; setting an id that is
		// already unlocked changes nothing, and the loop moves on to the next id.
		for (int id = 1; CharacterUnlocker.instance.CharsLockedCount() > locked; id++)
			PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + id, 1);
	}

	static int Collected() { return CharacterUnlocker.instance.CharsCollectedCount(); }
	/// <summary>
	/// A missing key reads as 0, so characters that were never unlocked give false.
	/// </summary>
	static bool Unlocked(int id) { return PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + id) == 1; }

	[Theory]
	[InlineData(2, "ButtonPlay ButtonShare", "Adventurer")]
	[InlineData(6, "ButtonBuy", "Witch Doctor")]
	[InlineData(39, "ButtonFacebook", "Astronaut")]
	[InlineData(16, "ButtonTwitter", "Surgeon")]
	[InlineData(61, "ButtonInfo", "Starter Bundle")]
	[InlineData(57, "ButtonInfo", "Baseball Player")]
	public void ShopButtonsFollowTheFocus(int slot, string buttons, string name)
	{
		Load("CharacterSelection");
		// On load the random pick is in focus, and it shows only Play.
		Assert.Equal("Random", Get<Text>("TextCharName").text);
		Assert.Equal("ButtonPlay", ActiveButtons());
		Focus(slot);

		Assert.Equal(buttons, ActiveButtons());
		Assert.Equal(name, Get<Text>("TextCharName").text);
		Assert.Equal(Vector3.one, Obj("Char0").transform.localScale);
		// Slot k shows object Char(k-1); slots above 60 are bundles with no Char object, and
		// Char0, the random pick, is never scaled up in these cases.
		if (slot <= 60) Assert.Equal(Vector3.one * Settings.SHOP_CHAR_FOCUS_SCALE, Obj("Char" + (slot - 1)).transform.localScale);
		if (buttons == "ButtonBuy") Assert.Equal("$" + MGF.purchase.GetPurchaseProduct("Character5").price, Get<Text>("ButtonBuy/Text").text);
	}

	[Theory]
	[InlineData(61, "Popup_Bundle1")]
	[InlineData(62, "Popup_Bundle2")]
	[InlineData(57, "Popup_BonusCharacters")]
	public void InfoOnABundleOrExclusiveCharacterOpensItsPopup(int slot, string popup)
	{
		Load("CharacterSelection");
		Focus(slot);
		// Slots 61 and 62 are the starter and golden bundles, and their chest animates while in
		// focus.
		if (slot > 60) Assert.Equal("ChestAnimation", Obj(slot == 61 ? "StarterBundle/chest" : "GoldenBundle/chest").GetComponent<Animator>().state);
		Shop.InfoButtonPressed();
		Assert.True(Obj(popup).activeSelf);
	}

	[Fact]
	public void UnpaidPurchaseHidesTheLoaderAndUnlocksNothing()
	{
		Load("CharacterSelection");
		Focus(6);
		// Payments are not accepted here, so the loader shows at once, is hidden again on the next
		// frame, and character 5 stays locked with Buy still offered.
		Shop.BuyButtonPressed();
		Assert.True(Obj("LoaderHolderShop").activeSelf);
		EngineHost.Frame();

		Assert.False(Obj("LoaderHolderShop").activeSelf);
		Assert.False(Unlocked(5));
		Assert.Equal("ButtonBuy", ActiveButtons());
	}

	[Fact]
	public void GoldenMonkeyIsBoughtThroughItsInfoPopup()
	{
		Load("Game");
		EngineHost.Run(2f);
		// The shop is opened from the game, and slot 3 then holds the golden monkey, character 2.
		Get<UIScore>("Score").onChangeCharacterFromGame();
		EngineHost.Run(2f);
		Focus(3);
		Assert.Equal("ButtonInfo", ActiveButtons());
		Shop.InfoButtonPressed();
		EngineHost.Run(1f);
		Assert.True(Obj("Popup_GoldenMonkey").activeSelf);
		Assert.Equal(MGF.purchase.GetPurchaseProduct("GoldenMonkey").price, Get<Text>("ButtonBuyGM/Text").text);
		// The first attempt, before payments are accepted, unlocks nothing.
		Shop.BuyButtonPressed();
		EngineHost.Frame();
		Assert.False(Unlocked(2));

		ServiceHost.acceptPayments = true;
		Shop.BuyButtonPressed();
		EngineHost.Run(1f);
		Assert.False(Obj("Popup_GoldenMonkey").activeSelf);
		Assert.True(Unlocked(2));
		Assert.Equal("2", Get<Text>("Text_Char_Count_Current").text);
		// The achievement's progress is the collected count, 2, measured against the first
		// characters threshold as a percentage.
		Assert.Equal(2 / Settings.ACHIEVEMENT_CHARACTERS_UNLOCKED_1 * 100d, MGF.achievements.GetAchievement("characters_2").progressPercent);
		Assert.True(PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY));
		Assert.Equal("ButtonPlay ButtonShare", ActiveButtons());
		Assert.False(Obj("LoaderHolderShop").activeSelf);
	}

	[Theory]
	[InlineData(61, 1, "StarterBundlePurchased", false)]
	[InlineData(62, 2, "GoldenBundlePurchased", true)]
	public void BoughtUnopenedBundleOpensItsScene(int slot, int bundleID, string purchasedKey, bool golden)
	{
		// A bundle that is marked as bought but not opened shows "open" on its button, and
		// pressing it loads the opening scene.
		Load("CharacterSelection", (purchasedKey, 1));
		Focus(slot);
		Assert.Equal("open", Get<Text>((golden ? "ButtonBuyBundle2" : "ButtonBuyBundle1") + "/Text").text);
		Shop.BuyButtonPressed(bundleID);
		EngineHost.Frame();

		Assert.Equal("OpenBundle", SceneManager.GetActiveScene().name);
		Assert.Equal(golden, UIOpenBundle.IS_GOLDEN_BUNDLE);
	}

	[Theory]
	[InlineData(38)]
	[InlineData(15)]
	public void GiftCharacterUnlocksAtThePageVisit(int id)
	{
		Load("CharacterSelection");
		// The slot is one more than the character id because slot 1 is the random pick.
		Focus(id + 1);
		// Output captures what the action writes to the log, such as the URL the page visit opens.
		string output = Output(() =>
		{
			if (id == 38) Shop.FacebookButtonPressed();
			else Shop.TwitterButtonPressed();
			EngineHost.Run(0.1f);
		});

		Assert.Contains("Open URL: https://", output);
		Assert.True(Unlocked(id));
		// The count reads 2: the starting character plus the gift.
		Assert.Equal("2", Get<Text>("Text_Char_Count_Current").text);
		Assert.Equal("ButtonPlay ButtonShare", ActiveButtons());
	}

	[Fact]
	public void PlaySavesTheCharacterAndLoadsTheGame()
	{
		Load("CharacterSelection");
		Focus(2);
		// Slot 2 is character 1, which is saved as the selected id before the Game scene loads.
		string output = Output(() => { Shop.PlayButtonPressed(); EngineHost.Run(2f); });

		Assert.DoesNotContain("Exception", output);
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.SelectedPlayerID));
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ShopSharesTheCharacterWithItsNameOnce()
	{
		Load("CharacterSelection", "Android", true);
		Focus(3);
		string output = Output(() => { Shop.ShareButtonPressed(); EngineHost.Run(0.1f); });

		// Exactly one share sheet line is expected, and the shared text has the character's name
		// put in place of [name].
		Assert.Single(output.Split('\n'), line => line.StartsWith("Android share sheet"));
		Assert.Contains(LocalizationManager.GetTermTranslation("share character text", false, 0).Replace("[name]", "Golden Monkey"), output);
		Assert.False(Obj("ScreenshotCamera").activeSelf);
	}

	/// <summary>Opens the bundle and presses next until the scene closes; a step a word: char, monkey, board1..3, coins.</summary>
	static string OpenBundleSteps()
	{
		string steps = "";
		Get<UIOpenBundle>("OpenBundle").onOpen();
		EngineHost.Run(3f);
		// The 200-character cap ends the loop if the scene never closes.
		while (SceneManager.GetActiveScene().name == "OpenBundle" && steps.Length < 200)
		{
			string name = Get<Text>("TextCharName").text;
			int board = Enumerable.Range(1, 3).FirstOrDefault(i => Obj("bonusBoard" + i).activeInHierarchy);
			// The checks run in order: golden monkey name, any other name, an active bonus board,
			// the coin holder, and otherwise "?".
			steps += name == CharacterInfo.CharNames[Settings.GOLDEN_MONKEY_POSITION] ? "monkey " : name != "" ? "char " : board > 0 ? "board" + board + " " : Obj("CoinHolderSub").activeInHierarchy ? "coins " : "? ";
			Get<UIOpenBundle>("OpenBundle").onNext();
			EngineHost.Run(2f);
		}
		return steps.Trim();
	}

	[Theory]
	[InlineData(false, 55, "char char char board1 board2 board3", 3)]
	[InlineData(true, 55, "monkey char char char board1 board2 board3 coins", 3)]
	[InlineData(false, 2, "char char board1 board2 board3", 2)]
	public void BundleShowsItsStepsAndGrantsItsContent(bool golden, int locked, string steps, int newChars)
	{
		// The flag is set before the scene is loaded.
		UIOpenBundle.IS_GOLDEN_BUNDLE = golden;
		// The scene starts with 10 coins and character 1 unlocked; the golden bundle adds 1000
		// coins, giving 1010.
		Load("OpenBundle", (PlayerPrefsKeys.CoinCount, 10), (PlayerPrefsKeys.UnlockedChar + "1", 1));
		// With only 2 characters left to give, the starter bundle shows two char steps instead of
		// three and grants 2 new characters.
		LeaveLocked(locked);
		int before = Collected();
		Assert.Equal(steps, OpenBundleSteps());
		Assert.Equal("CharacterSelection", SceneManager.GetActiveScene().name);
		Assert.Equal(before + newChars, Collected());
		Assert.True(new[] { PowerupManager.POWERUP_CART, PowerupManager.POWERUP_MORE_COINS, PowerupManager.POWERUP_POWER_PUNCH }.All(PowerupManager.instance.IsPowerupActive));
		Assert.Equal(golden, PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY));
		Assert.Equal(golden ? 1010 : 10, PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount));
		Assert.Equal(1, PlayerPrefs.GetInt(golden ? PlayerPrefsKeys.GoldenBundleOpened : PlayerPrefsKeys.StarterBundleOpened));
	}

	[Fact]
	public void ChestTakesItsPriceButNeverBelowZero()
	{
		Load("PickChest", (PlayerPrefsKeys.CoinCount, 500));
		EngineHost.Run(2f);
		Get<UIPickChest>("PickChest").PickChest2();
		// Picking a chest takes its price from the coins and starts that chest's animation.
		Assert.Equal(500 - Settings.CHEST_PRICE, PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount));
		Assert.Equal("ChestAnimation", Obj("ChestHolder2/holder/chest").GetComponent<Animator>().state);

		Load("PickChest", (PlayerPrefsKeys.CoinCount, Settings.CHEST_PRICE - 1));
		Get<UIPickChest>("PickChest").PickChest1();
		// A balance one below the price drops to 0 rather than going negative.
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount));
	}

	/// <summary>What the chest showed: char (a new one), old, or board1..3.</summary>
	static string ChestReward(int before)
	{
		EngineHost.Run(3f);
		int board = Enumerable.Range(1, 3).FirstOrDefault(i => Obj("bonusBoard" + i).activeInHierarchy);
		if (board > 0) return "board" + board;
		Assert.NotEqual("", Get<Text>("TextCharName").text);
		// "old" means a name was shown but the collected count did not rise.
		return Collected() == before + 1 ? "char" : "old";
	}

	[Theory]
	[InlineData(1, 1, "char")]
	[InlineData(59, 1, "board")]
	[InlineData(3, 2, "char")]
	public void ChestGivesACharacterOrABonusByTheRules(int collected, int chest, string reward)
	{
		Load("PickChest");
		// Unlocks ids from 1 until the collected count is reached; with 59 collected, the first
		// chest gives a board instead of a character.
		for (int id = 1; Collected() < collected; id++) PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + id, 1);
		UIPickChest screen = Get<UIPickChest>("PickChest");
		if (chest == 1) screen.PickChest1();
		else
		{
			// the second chest with no character in the first: the bonus row straight away
			screen.onNextButton();
			screen.PickChest4();
			EngineHost.Frame();
		}
		Assert.StartsWith(reward, ChestReward(collected));
	}

	[Fact]
	public void VideoRowOnlyWhenAnAdIsReady()
	{
		Load("PickChest");
		Get<UIPickChest>("PickChest").onNextButton();
		Assert.True(Obj("Headline2").activeSelf);
		// After next, all three video-row chests are shown.
		Assert.Equal(new[] { true, true, true }, new[] { 4, 5, 6 }.Select(i => Obj("ButtonPick" + i).activeSelf));
		// an aborted ad opens nothing and leaves the row and the abort button to be pressed again
		EngineHost.Run(2f);
		ServiceHost.adsWatchedToEnd = false;
		Get<UIPickChest>("PickChest").PickChest5();
		EngineHost.Frame();
		Assert.Equal(new[] { true, true, true, true }, new[] { "ButtonPick4", "ButtonPick5", "ButtonPick6", "ButtonAbort" }.Select(b => Get<Button>(b).interactable));
		Assert.NotEqual("ChestAnimation", Obj("ChestHolder5/holder/chest").GetComponent<Animator>().state);
		ServiceHost.adsWatchedToEnd = true;
		// With the ad watched to the end, the same pick logs the video ad and opens chest 5.
		string output = Output(() => { Get<UIPickChest>("PickChest").PickChest5(); EngineHost.Frame(); });
		Assert.Contains("video ad", output);
		Assert.Equal("ChestAnimation", Obj("ChestHolder5/holder/chest").GetComponent<Animator>().state);

		// Loaded with only the starts run and no frame, next shows no video row, and the screen
		// goes on to the Game scene within a second.
		Load("PickChest", CurrentPlatform.EDITOR, false);
		Get<UIPickChest>("PickChest").onNextButton();
		Assert.False(Obj("Headline2").activeSelf);
		EngineHost.Run(1f);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ChestSharesOnce()
	{
		Load("PickChest", "Android", true, (PlayerPrefsKeys.UnlockedChar + "1", 1));
		Get<UIPickChest>("PickChest").PickChest1();
		EngineHost.Run(3f);
		string name = Get<Text>("TextCharName").text;
		string output = Output(() => { Get<UIPickChest>("PickChest").OnShare(); EngineHost.Run(0.1f); });

		Assert.Single(output.Split('\n'), line => line.StartsWith("Android share sheet"));
		Assert.Contains(name, output);
	}

	[Fact]
	public void OptionsToggleSoundAndNotifications()
	{
		Load("Game", "Android", true);
		UIOptions options = Get<UIOptions>("Options");
		options.onOpen();
		options.onToggleSound();
		// Muting saves the pref and sets the button sound's volume to 0; toggling again restores
		// both.
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.MuteSound));
		Assert.Equal(0f, SoundManager.instance.sounds[SoundManager.SND_Button1].volume);
		options.onToggleSound();
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.MuteSound));
		Assert.Equal(1f, SoundManager.instance.sounds[SoundManager.SND_Button1].volume);

		// The first toggle schedules notification 1 and sets the pref; the second cancels it and
		// clears the pref.
		Assert.Contains("notification #1 scheduled", Output(options.OnToggleNotifications));
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.ShowNotifications));
		Assert.Contains("notification #1 cancelled", Output(options.OnToggleNotifications));
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.ShowNotifications));
	}

	[Fact]
	public void OptionsLanguageAndControls()
	{
		Load("Game");
		UIOptions options = Get<UIOptions>("Options");
		options.OnLang_German();
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Equal("Abenteurer", CharacterInfo.CharNames[0]);
		// The controls label combines the translated terms, so its text changes with both the
		// language and the control mode.
		Assert.Equal(ScriptLocalization.Controls + ":\n" + ScriptLocalization.Touch, Get<Text>("Button_Controls_Text").text);
		options.ChangeControlsButtonsPressed();
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.UseButtonControls));
		Assert.Equal(ScriptLocalization.Controls + ":\n" + ScriptLocalization.Buttons, Get<Text>("Button_Controls_Text").text);
	}

	[Fact]
	public void RestoreUnlocksWhatWasBought()
	{
		Load("Game");
		ServiceHost.acceptPayments = true;
		foreach (string product in new[] { "Character5", "GoldenMonkey", "StarterBundle" })
		{
			MGF.purchase.BuyProduct(product);
			EngineHost.Frame();
		}
		// Restore runs after the three purchases, and each product's unlock must hold afterwards.
		Get<UIOptions>("Options").OnRestore();

		Assert.True(Unlocked(5));
		Assert.True(Unlocked(2));
		Assert.True(PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY));
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundlePurchased));
		// The default of -1 tells a missing key apart from a stored 0, so the opened flag must
		// have been written as 0.
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.StarterBundleOpened, -1));
		Assert.False(Obj("LoaderHolder").activeSelf);
	}

	[Fact]
	public void CharacterUnlockerCounts()
	{
		// Deleting all prefs makes the counts start from nothing.
		PlayerPrefs.DeleteAll();
		CharacterUnlocker unlocker = CharacterUnlocker.instance;
		Assert.Equal(0, unlocker.CharsCollectedCount());
		Assert.Equal(Settings.CHARACTER_COUNT - 3, unlocker.CharsLockedCount());
		foreach (int id in new[] { 0, 1, 2, 15, 38 }) PlayerPrefs.SetInt(PlayerPrefsKeys.UnlockedChar + id, 1);
		// Five ids are set but only four count as collected, since id 0 does not count.
		Assert.Equal(4, unlocker.CharsCollectedCount());
		// The locked count drops by only one although four ids were set, so not every id counts
		// toward it.
		Assert.Equal(Settings.CHARACTER_COUNT - 4, unlocker.CharsLockedCount());

		// UnlockNewCharacter returns an id that was not unlocked before and marks it unlocked.
		int fresh = unlocker.UnlockNewCharacter();
		Assert.DoesNotContain(fresh, new[] { 1, 2, 15, 38 });
		Assert.True(Unlocked(fresh));
		Assert.Equal(5, unlocker.CharsCollectedCount());
		Assert.True(Unlocked(unlocker.UnlockOldCharacter()));

		unlocker.ResetCharacters();
		// ResetCharacters leaves only id 0 unlocked, which gives a collected count of 1.
		Assert.Equal(1, unlocker.CharsCollectedCount());
		Assert.True(Unlocked(0));
	}
}

/*
 * Exercises the Game scene's screens and the placer of rows of obstacles and items, each test
 * building a fresh scene with Build and some starting PlayerPrefs. Tests call screen methods
 * directly, advance time with EngineHost.Run or Frame, and check object activity, texts,
 * transforms, PlayerPrefs and console output captured with Output. Reflection swaps the
 * notification manager's handler for a recorder and reads or injects the placer's current pattern
 * and step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MobileGameFramework;
using MobileGameFramework.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestScene;

/// <summary>The game screen (scene Game): continue, score, powerups, logo, coin reward, pause, popups, placer.</summary>
public class GameScreenTests
{
	/// <summary>A fresh Game scene after its first frame; the prefs are set before it is built.</summary>
	static void Build(params (string key, int value)[] prefs)
	{
		Build(() => { foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value); });
	}

	static void Build(Action setup, string platform = "Editor")
	{
		// IS_PAUSE is static and outlives a scene, so a test that paused would leave it set for
		// the next build.
		UIPause.IS_PAUSE = false;
		Load("Game", platform, setup);
		// Runs the first frame so start-up code is done before the test reads anything.
		EngineHost.Frame();
	}

	[Theory]
	[InlineData("iOS")]
	[InlineData("Android")]
	[InlineData("FireOS")]
	public void PayingToContinueReportsTheCoinsSpentAchievements(string platform)
	{
		Build(() => PlayerPrefs.SetInt(PlayerPrefsKeys.CoinCount, 500), platform);
		EngineHost.Run(1f);
		Get<UIContinue>("Continue").Show(false, false, false, false, false);
		string output = Output(() => Get<UIContinue>("Continue").onContinueCoins());

		// Three achievement reports must succeed, and coins_spent_1 must hold the price's share of
		// ACHIEVEMENT_COINS_SPENT_1 as a percentage, to three decimals.
		Assert.Equal(3, output.Split('\n').Count(line => line == "Successfully reported achievement progress"));
		Assert.Equal(Settings.RESURRECT_PRICE / Settings.ACHIEVEMENT_COINS_SPENT_1 * 100d, MGF.achievements.GetAchievement("coins_spent_1").progressPercent, 3);
	}

	[Fact]
	public void ContinueWithCoinsPaysAndRetries()
	{
		// With 500 coins and two skips, paying must take RESURRECT_PRICE, reset skips to 0, hide
		// the continue screen and make the player invincible.
		Build((PlayerPrefsKeys.CoinCount, 500), (PlayerPrefsKeys.ContinueSkips, 2));
		Get<UIContinue>("Continue").Show(false, false, false, false, false);
		EngineHost.Run(1f);
		Get<UIContinue>("Continue").onContinueCoins();
		EngineHost.Run(1f);

		Assert.Equal(500 - Settings.RESURRECT_PRICE, PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount));
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.ContinueSkips));
		Assert.False(Obj("Continue").activeSelf);
		Assert.True(Get<Player>("Player").isInvincible);
		// Six seconds later there is still no game over and invincibility has ended.
		EngineHost.Run(6f);
		Assert.False(Obj("GameOver").activeSelf);
		Assert.False(Get<Player>("Player").isInvincible);
	}

	[Fact]
	public void ContinueTimerRunsOutToGameOverAndCoinsButtonIsOffBelowPrice()
	{
		// One coin short of the price, so the coins button must be disabled.
		Build((PlayerPrefsKeys.CoinCount, Settings.RESURRECT_PRICE - 1));
		Get<UIContinue>("Continue").Show(false, true, false, false, false);
		Assert.False(Get<Button>("Button_continue_coins").interactable);
		// Still up at 5.9 seconds and gone by 6.1, so the timer runs out between them and counts
		// one skip.
		EngineHost.Run(5.9f);
		Assert.True(Obj("Continue").activeSelf);
		EngineHost.Run(0.2f);

		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.ContinueSkips));
		Assert.False(Obj("Continue").activeSelf);
		Assert.True(Obj("GameOver").activeSelf);
		// The five flags given to Show must reach the game over screen as justUnlockedIdols.
		Assert.Equal(new[] { false, true, false, false, false }, Get<UIGameOver>("GameOver").justUnlockedIdols);

		// shown again after that timeout, the coins button still pays and retries
		PlayerPrefs.SetInt(PlayerPrefsKeys.CoinCount, Settings.RESURRECT_PRICE);
		// With exactly the price in coins, paying leaves 0 and hides the screen at once.
		Get<UIContinue>("Continue").Show(false, false, false, false, false);
		Get<UIContinue>("Continue").onContinueCoins();
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount));
		Assert.False(Obj("Continue").activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ContinueWithVideoRetriesWhenWatchedToEnd(bool watchedToEnd)
	{
		Build();
		// Watched to the end, the video prints Player: retry; aborted, it leads to game over;
		// either way the continue screen closes and skips stay 0.
		ServiceHost.adsWatchedToEnd = watchedToEnd;
		Get<UIContinue>("Continue").Show(false, false, false, false, false);
		Assert.True(Get<Button>("Button_continue_video").interactable);
		string output = Output(() => { Get<UIContinue>("Continue").onContinueVideo(); EngineHost.Run(7f); });

		Assert.Equal(watchedToEnd, output.Contains("Player: retry"));
		Assert.Equal(!watchedToEnd, Obj("GameOver").activeSelf);
		Assert.False(Obj("Continue").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.ContinueSkips));
	}

	[Fact]
	public void ScoreKeepsTopScoreAndBumpsAtEachHundred()
	{
		// The stored 150 survives a score of 100 and is replaced by 201; 161 and 121 are the font
		// sizes expected a second after each score.
		Build((PlayerPrefsKeys.TopScore, 150));
		UIScore score = Get<UIScore>("Score");
		score.setScore(100);
		EngineHost.Run(1f);
		Assert.Equal("100", Get<Text>("Text_Score_Last").text);
		Assert.Equal(161, Get<Text>("Text_Score_Last").fontSize);
		Assert.Equal(150, PlayerPrefs.GetInt(PlayerPrefsKeys.TopScore));

		score.setScore(201);
		EngineHost.Run(1f);
		Assert.Equal(121, Get<Text>("Text_Score_Last").fontSize);
		Assert.Equal(201, PlayerPrefs.GetInt(PlayerPrefsKeys.TopScore));
	}

	[Theory]
	[InlineData(0, new float[0])]
	[InlineData(1, new float[] { 25 })]
	[InlineData(2, new float[] { 122, -57 })]
	[InlineData(3, new float[] { 204, 25, -149 })]
	[InlineData(4, new float[] { 300, 122, -57, -231 })]
	public void PowerupIconsStackByCountOfActivePowerups(int count, float[] slots)
	{
		string[] names = { PowerupManager.POWERUP_GOLDEN_MONKEY, PowerupManager.POWERUP_MORE_COINS, PowerupManager.POWERUP_POWER_PUNCH, PowerupManager.POWERUP_CART };
		// Powerups are activated in this order for the first count names; later icons stay
		// inactive, active ones sit at x -850, z 0, y from the row's slots.
		Build(() => { for (int i = 0; i < count; i++) PowerupManager.instance.ActivatePowerup(names[i]); });
		EngineHost.Run(1f);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i < count, Obj("Powerup" + i).activeSelf);
			if (i < count)
				Assert.Equal(new Vector3(-850f, slots[i], 0f), Obj("Powerup" + i).transform.localPosition);
		}
	}

	[Fact]
	public void PowerupTimeLeftShowsHoursAndMinutesAboveAMinute()
	{
		Build(() =>
		{
			PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_MORE_COINS);
			// The cart gets only an end time, 45.5 seconds ahead, without ActivatePowerup; the
			// extra half second keeps the whole seconds shown at 45 while the build runs.
			PlayerPrefs.SetString(PlayerPrefsKeys.PowerupEndTime + PowerupManager.POWERUP_CART, DateTime.UtcNow.AddSeconds(45.5).Ticks.ToString());
		});
		EngineHost.Frame();
		Assert.Equal("24:00", Get<Text>("Powerup1/TextDuration").text);
		Assert.Equal("0", Get<Text>("Powerup2/TextDuration").text);
		Assert.Equal("45", Get<Text>("Powerup3/TextDuration").text);
	}

	[Fact]
	public void PowerupScreenMovesOutToThePauseButton()
	{
		Build((PlayerPrefsKeys.TutorialMastered, 1));
		Assert.True(Obj("Button_Chars1").activeSelf);
		// With the tutorial mastered, moving out must hide the characters button and show the
		// pause button.
		Get<UIPowerups>("Powerups").moveOut();
		Assert.False(Obj("Button_Chars1").activeSelf);
		Assert.True(Obj("Button_Pause").activeSelf);
	}

	[Fact]
	public void LogoShowsOnFirstStartAndGoes()
	{
		// LOGO_SHOWN is static, so it is set before building to choose the first-start logo.
		UILogo.LOGO_SHOWN = false;
		Build();
		Assert.Equal("LogoAnim", Get<Animator>("Logo").state);
		Assert.True(Obj("LogoGfx").activeSelf);
		// The logo background starts with the first of the continue screen's background colours.
		Assert.Equal(Get<UIContinue>("Continue").bgColors[0], Get<Image>("Background_UILogo").color);
		// After the fade plus half a second the start foreground is gone and the lane takes input,
		// yet logoGone stays false until AnimOut.
		EngineHost.Run(Settings.BLACKFADER_FADE_SPEED + 0.5f);
		Assert.False(Obj("Forground_UILogo_Start").activeSelf);
		Assert.True(Get<Lane>("Lane").inputActive);
		Assert.False(Get<Lane>("Lane").logoGone);

		// AnimOut must fade the background alpha to 0 within one fade time, hide background and
		// logo, set the lane's logoGone and mark the logo as shown.
		Get<UILogo>("UILogo").AnimOut();
		EngineHost.Run(Settings.BLACKFADER_FADE_SPEED + 0.1f);
		Assert.Equal(0f, Get<Image>("Background_UILogo").color.a);
		Assert.False(Obj("Background_UILogo").activeSelf);
		Assert.False(Obj("Logo").activeSelf);
		Assert.True(Get<Lane>("Lane").logoGone);
		Assert.True(UILogo.LOGO_SHOWN);
	}

	[Fact]
	public void LogoOnLaterStartOnlyFadesTheForeground()
	{
		// A later start skips the logo graphics and background; halfway through the fade the
		// foreground is partly transparent, after a full fade hidden with input on.
		UILogo.LOGO_SHOWN = true;
		Build();
		Assert.False(Obj("Background_UILogo").activeSelf);
		Assert.False(Obj("LogoGfx").activeSelf);
		EngineHost.Run(Settings.BLACKFADER_FADE_SPEED / 2f + 0.2f);
		Assert.InRange(Get<Image>("Forground_UILogo").color.a, 0.01f, 0.99f);
		EngineHost.Run(Settings.BLACKFADER_FADE_SPEED);
		Assert.False(Obj("Forground_UILogo").activeSelf);
		Assert.True(Get<Lane>("Lane").inputActive);
		Assert.True(Get<Lane>("Lane").logoGone);
	}

	[Fact]
	public void CoinRewardCountsUpMakesItsCoinsAndHides()
	{
		Build();
		// A reward of 25 must read +25 and create 25 animated coin clones under GetCoins with the
		// coin camera on; two seconds later both are hidden.
		Get<UIGetCoins>("GetCoins").show(25);
		EngineHost.Run(1f);
		Assert.Equal("+25", Get<Text>("GetCoinText").text);
		Assert.Equal(25, Obj("GetCoins").transform.Cast<Transform>().Count(t => t.name == "CoinAnimated(Clone)"));
		Assert.True(Obj("CoinCamera").activeSelf);
		EngineHost.Run(2f);
		Assert.False(Obj("GetCoins").activeSelf);
		Assert.False(Obj("CoinCamera").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndResumePutsTheCharacterBack()
	{
		Build();
		// The position set before the pause must come back on Hide, though the player is moved
		// while paused.
		Obj("Player").transform.localPosition = new Vector3(1f, 0f, 5f);
		EngineHost.Frame();
		Get<UIPause>("Pause").Show();
		// Show stops time with timeScale 0 and Hide sets 1 at once; IS_PAUSE and the screen are
		// checked only after a short run.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(UIPause.IS_PAUSE);
		Obj("Player").transform.localPosition = new Vector3(-1f, 0f, 6f);
		EngineHost.Run(1f);

		Get<UIPause>("Pause").Hide();
		Assert.Equal(1f, Time.timeScale);
		EngineHost.Run(0.1f);
		Assert.False(UIPause.IS_PAUSE);
		Assert.False(Obj("Pause").activeSelf);
		Assert.Equal(new Vector3(1f, 0f, 5f), Obj("Player").transform.localPosition);
	}

	[Fact]
	public void ChangeCharacterFadesOutToTheShop()
	{
		Build();
		// Through the fade to character selection no output line may contain Exception, and
		// CharacterSelection must end up the active scene.
		string output = Output(() =>
		{
			Get<UIScore>("Score").setScore(100);
			EngineHost.Run(1f);
			Get<UIScore>("Score").onChangeCharacterFromGame();
			EngineHost.Run(2f);
		});

		Assert.DoesNotContain("Exception", output);
		Assert.Contains("LoadSceneAfterFade - targetScene: CharacterSelection", output);
		Assert.Equal("CharacterSelection", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData("PopupReminder")]
	[InlineData("GoldenMonkeyOffer")]
	public void OfferPopupsScaleInWhenActivatedAndClose(string popup)
	{
		Build();
		// Activating starts the scale-in: after one frame the content's x scale lies between 0.5
		// and 0.9, after a second it is 1; the close button then deactivates the popup.
		Obj(popup).SetActive(true);
		EngineHost.Frame();
		Assert.InRange(Obj(popup + "/Content").transform.localScale.x, 0.5f, 0.9f);
		EngineHost.Run(1f);
		Assert.Equal(new Vector3(1f, 1f, 1f), Obj(popup + "/Content").transform.localScale);

		if (popup == "PopupReminder") Get<UIPopupReminder>(popup).On_no();
		else Get<UIGoldenMonkey>(popup).On_close();
		Assert.False(Obj(popup).activeSelf);
	}

	[Fact]
	public void PopupsSaveTheirChoice()
	{
		Build();
		// Each popup must reach scale 1 within a second of Show.
		foreach (string popup in new[] { "Popup_Controls", "Popup_GiftReminder" })
		{
			Get<UIBasicPopup>(popup).Show();
			EngineHost.Run(1f);
			Assert.Equal(new Vector3(1f, 1f, 1f), Obj(popup).transform.localScale);
		}
		Get<UIControlsPopup>("Popup_Controls").ChooseControlsButtons();
		// The default of -1 makes a missing key fail, so touch controls must write 0 rather than
		// delete the key.
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.UseButtonControls, -1));
		Get<UIControlsPopup>("Popup_Controls").ChooseControlsTouch();
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.UseButtonControls, -1));
		Get<UIGiftReminderPopup>("Popup_GiftReminder").YesButtonPressed();
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.ShowNotifications, -1));
		Assert.False(Obj("Popup_Controls").activeSelf);
		Assert.False(Obj("Popup_GiftReminder").activeSelf);

		// Rate us must print Open URL with the platform's storeURL string.
		string output = Output(() => Get<UIRateUsPopup>("Popup_RateUs").RateUsPressed());
		Assert.Contains("Open URL: " + MGF.platformString.GetString("storeURL"), output);
	}

	/// <summary>
	/// Records calls as text, schedule entries as schedule title|text|delay without the id;
	/// permission requests are not recorded.
	/// </summary>
	class RecordingHandler : INotificationHandler
	{
		public List<string> calls = new List<string>();
		public void ScheduleNotification(string title, string text, int notificationID, int delayInSeconds) { calls.Add("schedule " + title + "|" + text + "|" + delayInSeconds); }
		public void CancelNotification(int notificationID) { calls.Add("cancel"); }
		public void RequestNotificationPermission() { }
	}

	[Fact]
	public void GiftReminderIsCancelledAndRescheduledForTheKeptTime()
	{
		Build();
		RecordingHandler handler = new RecordingHandler();
		// Replaces the manager's private handler so its calls reach the recorder.
		typeof(NotificationManager).GetField("notificationHandler", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MGF.notifications, handler);

		// Answering no only cancels the reminder and stores ShowNotifications as 0.
		Get<UIGiftReminderPopup>("Popup_GiftReminder").NoButtonPressed();
		Assert.Equal(new[] { "cancel" }, handler.calls);
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.ShowNotifications, -1));

		handler.calls.Clear();
		CoinGift.getInstance().RescheduleNotification();
		Assert.Equal("cancel", handler.calls[0]);
		// Substring(9, …) skips schedule and its space, nine characters, up to the last bar,
		// leaving title|text; the delay after it must be GIFT_INTERVAL_SECONDS or one less for
		// elapsed time.
		Assert.Equal(I2.Loc.ScriptLocalization.Gift_Reminder + "|" + I2.Loc.ScriptLocalization.gift_ready_text, handler.calls[1].Substring(9, handler.calls[1].LastIndexOf('|') - 9));
		Assert.InRange(int.Parse(handler.calls[1].Substring(handler.calls[1].LastIndexOf('|') + 1)), Settings.GIFT_INTERVAL_SECONDS - 1, Settings.GIFT_INTERVAL_SECONDS);
		Assert.True(PlayerPrefs.HasKey(PlayerPrefsKeys.NextGiftTime));

		// With the next gift 600.5 seconds ahead the delay must read 600; the half second covers
		// time passing before it is read.
		PlayerPrefs.SetString(PlayerPrefsKeys.NextGiftTime, DateTime.UtcNow.AddSeconds(600.5).Ticks.ToString());
		handler.calls.Clear();
		CoinGift.getInstance().RescheduleNotification();
		Assert.EndsWith("|600", handler.calls[1]);
	}

	// --- GameElementPlacer ---

	static GameElementPlacer Placer() { return Get<GameElementPlacer>("Placer"); }
	/// <summary>
	/// Reads the placer's private instance fields; null for a name that does not exist.
	/// </summary>
	static FieldInfo PlacerField(string name) { return typeof(GameElementPlacer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance); }

	static List<GameObject> Placed(string pool, float z)
	{
		// Active children of a pool at exactly that local z; rows use whole numbers, so float
		// equality holds.
		return Obj(pool).transform.Cast<Transform>().Select(t => t.gameObject).Where(go => go.activeSelf && go.transform.localPosition.z == z).ToList();
	}

	[Fact]
	public void TutorialRowsComeFirstUntilMastered()
	{
		Build();
		// Local positions of slots 0 to 3, before the row's z is added.
		Vector3[] slots = { new Vector3(0f, 1f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, -1f, 0f), new Vector3(-1f, 0f, 0f) };
		GameElementPlacer placer = Placer();
		// Without the tutorial mastered the first pattern must be special0 itself, compared by
		// reference.
		Assert.Same(SpecialObstacles.special0, PlacerField("currSpecial").GetValue(placer));
		for (int row = 0; row < SpecialObstacles.special0.GetLength(0); row++)
		{
			Assert.True(placer.IsDoingSpecialObstacle());
			// Rows start at z 3; each non-zero cell must put exactly one obstacle in its slot,
			// each zero cell none.
			placer.PlaceObstacle(row + 3, null);
			for (int slot = 0; slot < 4; slot++)
				Assert.Equal(SpecialObstacles.special0[row, slot] != 0 ? 1 : 0, Placed("ObstacleObjectPool", row + 3).Count(o => o.transform.localPosition == slots[slot] + new Vector3(0f, 0f, row + 3)));
		}
		Assert.False(placer.IsDoingSpecialObstacle());

		// Once mastered, a new build starts with no special pattern.
		Build((PlayerPrefsKeys.TutorialMastered, 1));
		Assert.False(Placer().IsDoingSpecialObstacle());
	}

	[Theory]
	[InlineData(0, 10f, "easy")]
	[InlineData(5, 10f, "easy medium")]
	[InlineData(0, 100f, "easy medium")]
	[InlineData(5, 300f, "medium hard")]
	public void PatternPoolsFollowGameplayCountAndDistance(int gameplayCount, float posZ, string pools)
	{
		// Pattern numbers grouped as this test counts them; numbers in neither list count as
		// medium.
		int[] easy = { 1, 2, 4, 5, 7, 10, 17, 18, 21, 29, 30 };
		int[] hard = { 26, 27, 31, 32, 33, 34, 36, 37, 38, 39, 40, 43, 45 };
		Func<int, string> poolOf = n => easy.Contains(n) ? "easy" : hard.Contains(n) ? "hard" : "medium";
		Build((PlayerPrefsKeys.TutorialMastered, 1), (PlayerPrefsKeys.GameplayCount, gameplayCount));
		MethodInfo doSpecial = typeof(GameElementPlacer).GetMethod("DoSpecialObstacles", BindingFlags.NonPublic | BindingFlags.Instance);
		HashSet<string> seen = new HashSet<string>();
		// 300 draws at z posZ; each chosen pattern is matched by reference among special1 to
		// special45, and First throws if none matches.
		for (int i = 0; i < 300; i++)
		{
			doSpecial.Invoke(Placer(), new object[] { 0, posZ });
			object pattern = PlacerField("currSpecial").GetValue(Placer());
			int n = Enumerable.Range(1, 45).First(k => typeof(SpecialObstacles).GetField("special" + k).GetValue(null) == pattern);
			seen.Add(poolOf(n));
		}
		// Worked: 0 games at z 10 give only easy, 5 games at z 10 or 0 games at z 100 easy and
		// medium, 5 games at z 300 medium and hard.
		Assert.Equal(pools, string.Join(" ", seen.OrderBy(s => s == "easy" ? 0 : s == "medium" ? 1 : 2)));
	}

	[Theory]
	[InlineData(0, 5, 5, 5, "IdolObjectPool", "")]
	[InlineData(5, 0, 5, 5, "CoinObjectPool", "")]
	[InlineData(5, 5, 0, 5, "GemObjectPool", "Cart_Item")]
	[InlineData(5, 5, 5, 0, "CoinStoneObjectPool", "CoinStone")]
	public void CountersPlaceOneExtraItemInAFreeSlot(int idol, int coin, int cart, int coinStone, string pool, string name)
	{
		// With one counter at 0 and the rest at 5, the row at z 3 must hold an item only from that
		// pool, named Cart_Item for gems and CoinStone for coin stones, plus an obstacle, and that
		// counter must be above 0 again.
		Build((PlayerPrefsKeys.TutorialMastered, 1), (PlayerPrefsKeys.IdolCounter, idol), (PlayerPrefsKeys.CoinPlacementCounter, coin),
			(PlayerPrefsKeys.CartPlacementCounter, cart), (PlayerPrefsKeys.CoinStonePlacementCounter, coinStone));
		Placer().PlaceObstacle(3, null);

		string[] pools = { "IdolObjectPool", "CoinObjectPool", "GemObjectPool", "CoinStoneObjectPool" };
		foreach (string p in pools)
			Assert.Equal(p == pool, Placed(p, 3).Count > 0);
		if (name != "")
			Assert.Equal(name, Placed(pool, 3)[0].name);
		Assert.True(Placed("ObstacleObjectPool", 3).Count >= 1);
		string[] counters = { PlayerPrefsKeys.IdolCounter, PlayerPrefsKeys.CoinPlacementCounter, PlayerPrefsKeys.CartPlacementCounter, PlayerPrefsKeys.CoinStonePlacementCounter };
		Assert.True(PlayerPrefs.GetInt(counters[Array.IndexOf(pools, pool)]) > 0);
	}

	[Fact]
	public void ARowUsesEachSlotOnlyOnce()
	{
		Build((PlayerPrefsKeys.TutorialMastered, 1), (PlayerPrefsKeys.IdolCounter, 0));
		// A fixed seed makes the 399 rows repeatable; IdolCounter 0 adds an idol to the first row.
		UnityEngine.Random.InitState(4);
		string[] pools = { "ObstacleObjectPool", "IdolObjectPool", "CoinObjectPool", "GemObjectPool", "CoinStoneObjectPool", "ShooterObjectPool", "TwisterObjectPool", "TwisterDoubleObjectPool" };
		for (int z = 1; z < 400; z++)
		{
			Placer().PlaceObstacle(z, null);
			List<Vector3> used = pools.SelectMany(p => Placed(p, z)).Select(o => o.transform.localPosition).ToList();
			// All active objects of all pools in a row must have distinct local positions.
			Assert.Equal(used.Count, used.Distinct().Count());
		}
	}

	[Theory]
	[InlineData(new[] { 0, 0, 0, 0 }, 0)]
	[InlineData(new[] { 101, 0, 0, 0 }, 1)]
	[InlineData(new[] { 0, 102, 0, 0 }, 2)]
	[InlineData(new[] { 0, 0, 202, 0 }, 3)]
	[InlineData(new[] { 0, 0, 0, 105 }, 4)]
	[InlineData(new[] { 205, 0, 0, 0 }, 5)]
	[InlineData(new[] { 305, 101, 0, 0 }, 6)]
	public void ShouldPlaceTrapReadsTheRowsTrapCode(int[] row, int trapType)
	{
		Build((PlayerPrefsKeys.TutorialMastered, 1));
		// Before any pattern the placer reports trap type 0.
		Assert.Equal(0, Placer().ShouldPlaceTrap());
		// Injects a one-row pattern at step 0, so the trap type comes from that row's codes alone;
		// an all-zero row gives 0.
		PlacerField("currSpecial").SetValue(Placer(), new int[,] { { row[0], row[1], row[2], row[3] } });
		PlacerField("currSpecialStep").SetValue(Placer(), 0);
		Assert.Equal(trapType, Placer().ShouldPlaceTrap());
	}
}

/*
 * Runs the timed continue offer after the player loses: Show resets state, prices the coin and
 * video buttons and starts a draining timer bar. The bar's expiry, the skip button, the coin
 * purchase and the video ad compete to decide the outcome, and the userClicked and timesUp flags
 * settle which one acts. Declining paths pass the pending idol unlocks to the game-over screen.
 * Paying paths reset the skip streak and call Player.Retry.
 */
using UnityEngine;
using UnityEngine.UI;
using MobileGameFramework.Ads;

public class UIContinue : UIAnims 
{
	private GameObject TimerBar;
	private GameObject Timer;

	private GameObject Button_continue_coins;
	private GameObject Button_continue_video;
	private GameObject Button_continue_skip;
	
	private GameObject Continue_Text;
	public Lane LaneScript;
	public UIGameOver uigameover;
	
	public Color[] bgColors;
	private GameObject Continue_Background;	
	
	/// <summary>
	/// Set once the offer is declined, by the timer or the skip button; the paying handlers then
	/// return early.
	/// </summary>
	private bool timesUp;
	/// <summary>
	/// Set by any button press; it makes a later timer expiry do nothing.
	/// </summary>
	private bool userClicked;
	
	/// <summary>
	/// These flags are only forwarded to the game-over screen when the offer is declined.
	/// </summary>
	private bool justUnlockedIdol1;
	private bool justUnlockedIdol2;
	private bool justUnlockedIdol3;
	private bool justUnlockedIdol4;
	private bool justUnlockedIdol5;
	
	private int coins;
	
	void Start()
	{
		// The lookups run before the object deactivates itself, because GameObject.Find only
		// returns active objects.
		Continue_Text = GameObject.Find("Continue_Text");
		
		TimerBar = GameObject.Find("TimerBar");
		Timer = GameObject.Find("Timer");
	
		Button_continue_coins = GameObject.Find("Button_continue_coins");
		Button_continue_video = GameObject.Find("Button_continue_video");
		Button_continue_skip = GameObject.Find("Button_continue_skip");
		
		gameObject.SetActive(false);
	}
	
	public void Show(bool idol1, bool idol2, bool idol3, bool idol4, bool idol5)
	{
		gameObject.SetActive(true);
		SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_TimerTick1, 0.9f);
		// Each showing starts undecided; an earlier showing left both set.
		timesUp = false;
		userClicked = false;
		
		justUnlockedIdol1 = idol1;
		justUnlockedIdol2 = idol2;
		justUnlockedIdol3 = idol3;
		justUnlockedIdol4 = idol4;
		justUnlockedIdol5 = idol5;
		
		// The coin button is enabled only when the saved balance covers RESURRECT_PRICE; with a
		// price of 100, for example, a balance of 99 disables it.
		coins = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount);    
    	if (coins >= Settings.RESURRECT_PRICE)
    		Button_continue_coins.GetComponent<Button>().interactable = true;
    	else
    		Button_continue_coins.GetComponent<Button>().interactable = false;
    	
    	if (MGF.ads.IsUnskippableVideoAdReady())
    		Button_continue_video.GetComponent<Button>().interactable = true;
    	else
    		Button_continue_video.GetComponent<Button>().interactable = false;
    	
    	Continue_Background = GameObject.Find("Continue_Background");
		int type = LaneScript.GetLaneType();
		// Lane types are treated as 1-based here: type 1 picks bgColors[0], so bgColors needs an
		// entry for every lane type.
		Continue_Background.GetComponent<Image>().color = bgColors[type - 1];		
		
		RCTween.FadeIn(Continue_Background, 0.5f, 0.0f, "linear", 0.85f);
		
		startDrainTimer();
		
		RCTween.MoveFrom(Continue_Text, new RCTweenObject(RCTween.NULL, 800.0f, RCTween.NULL, 0.4f, 0.2f, RCTween.EaseType_easeOutBack, true));
  		RCTween.ScaleFrom(Timer, new RCTweenObject(0.0f, 0.0f, 0.0f, 0.4f, 0.6f, RCTween.EaseType_easeOutElastic, true));
  		
  		AnimIn(Button_continue_skip, 1.1f, 5.0f);
  		AnimIn(Button_continue_coins, 0.8f, 5.0f);
  		AnimIn(Button_continue_video, 0.9f, 5.0f);
	}
	
	void startDrainTimer()
	{
		// The bar is put back at x = 0 so that a repeat showing drains from full; the tween then
		// slides it to x = -800 over five seconds.
		TimerBar.transform.localPosition = new Vector3(0, TimerBar.transform.localPosition.y, 0);
		RCTweenObject rctObj = new RCTweenObject(-800, RCTween.NULL, RCTween.NULL, 5.0f, 1.0f, "linear", true);
		rctObj.oncomplete = onTimerComplete;
		rctObj.oncompletetarget = gameObject;
		RCTween.MoveTo(TimerBar, rctObj);
	}
	
	void onTimerComplete()
	{
		// A button press has already chosen an outcome, so this expiry is not counted as a skip.
		if (userClicked == true)
			return;
			
		SoundManager.instance.PlaySound(SoundManager.SND_Button2);
		
		// This counts consecutive declines; newTry resets it to zero after a paid continue.
		int skip_count = PlayerPrefs.GetInt(PlayerPrefsKeys.ContinueSkips);
		skip_count += 1;
		PlayerPrefs.SetInt(PlayerPrefsKeys.ContinueSkips, skip_count);
		Debug.Log("ContinueSkips in a row: " + PlayerPrefs.GetInt(PlayerPrefsKeys.ContinueSkips));
		
		timesUp = true;
		skip();
	}
	
	public void onSkip()
	{
		Button_continue_coins.GetComponent<Button>().interactable = false;
		Button_continue_video.GetComponent<Button>().interactable = false;
		Button_continue_skip.GetComponent<Button>().interactable = false;
		
		SoundManager.instance.PlaySound(SoundManager.SND_Button2);
		
		userClicked = true;
		timesUp = true;
		
		skip();
	}
	
	public void onContinueVideo()
	{
		// This is set before the timesUp check, so the timer callback stays inert even when the
		// press comes too late to count.
		userClicked = true;
		
		if (timesUp == true)
			return;
	
		Button_continue_coins.GetComponent<Button>().interactable = false;
		Button_continue_video.GetComponent<Button>().interactable = false;
		Button_continue_skip.GetComponent<Button>().interactable = false;
		
		MGF.analytics.TrackEvent("Continue: Video Button Pressed");
		
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		// Stopping the drain keeps the timer from expiring while the ad plays.
		RCTween.Stop(TimerBar);
		
		watchVideo();
	}
	
	public void onContinueCoins()
	{
		userClicked = true;
		
		if (timesUp == true)
			return;
	
		Button_continue_coins.GetComponent<Button>().interactable = false;
		Button_continue_video.GetComponent<Button>().interactable = false;
		Button_continue_skip.GetComponent<Button>().interactable = false;
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		RCTween.Stop(TimerBar);
	    
    	// This uses the balance read in Show rather than reading the saved value again.
    	coins -= Settings.RESURRECT_PRICE;
      	PlayerPrefs.SetInt(PlayerPrefsKeys.CoinCount, coins);
      	// Reports the price just spent against each of three spending thresholds, scaled by 100.
      	MGF.achievements.UpdateAchievement("coins_spent_1", Settings.RESURRECT_PRICE / Settings.ACHIEVEMENT_COINS_SPENT_1 * 100d, true);
      	MGF.achievements.UpdateAchievement("coins_spent_2", Settings.RESURRECT_PRICE / Settings.ACHIEVEMENT_COINS_SPENT_2 * 100d, true);
      	MGF.achievements.UpdateAchievement("coins_spent_3", Settings.RESURRECT_PRICE / Settings.ACHIEVEMENT_COINS_SPENT_3 * 100d, true);
    	newTry();
	}
	
	private void newTry()
	{
		PlayerPrefs.SetInt(PlayerPrefsKeys.ContinueSkips, 0);
		
		gameObject.SetActive(false);
		
		GameObject.Find("Player").GetComponent<Player>().Retry();
	}
	
	private void skip()
	{
		// Declining always passes true as the first argument, followed by the idol flags
		// unchanged.
		uigameover.Show(true, justUnlockedIdol1, justUnlockedIdol2, justUnlockedIdol3, justUnlockedIdol4, justUnlockedIdol5);
		gameObject.SetActive(false);
	}
	
	private void watchVideo()
	{
		// Both handlers remove both subscriptions, so the listening ends once the ad finishes or
		// aborts, and later showings don't add duplicate handlers.
		MGF.ads.OnUnskippableVideoAdAbortedEvent += VideoAdAborted;
		MGF.ads.OnUnskippableVideoAdFinishedEvent += VideoAdFinished;
		MGF.ads.ShowUnskippableVideoAd();
	}
	
	private void VideoAdFinished()
	{
		MGF.ads.OnUnskippableVideoAdAbortedEvent -= VideoAdAborted;
		MGF.ads.OnUnskippableVideoAdFinishedEvent -= VideoAdFinished;
		
		newTry();
	}
	
	private void VideoAdAborted()
	{
		MGF.ads.OnUnskippableVideoAdAbortedEvent -= VideoAdAborted;
		MGF.ads.OnUnskippableVideoAdFinishedEvent -= VideoAdFinished;
		
		skip();
	}
}

/*
 * Runs a chest-opening screen with two rows of chests. In the first row a pick costs coins; in the
 * optional second row a pick is paid for by watching an unskippable video ad. Start finds every
 * scene object by name, hides the second row and animates the first row in. Each pick plays the
 * chest animation, rearranges the layout, and then OpenChestChoice decides between a character
 * reward and a powerup bonus. That decision reads characterInFirstChest, which a first pick can
 * set, so the first result changes the odds of the second. Leaving the screen fades to black and
 * loads the Game scene once the background tween completes, and sharing renders a dedicated camera
 * into a texture and sends it along with localized text.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using MobileGameFramework.Purchase;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// AnimIn(target, delay, value), used for every staggered button and headline entrance, is
/// inherited from UIAnims.
/// </summary>
public class UIPickChest : UIAnims
{

    /// <summary>
    /// The two headlines are never active together: Start shows the first one, and
    /// setupForTwoChests swaps in the second.
    /// </summary>
    private GameObject UIHeadline1;
    private GameObject UIHeadline2;
    /// <summary>
    /// Pick buttons 1 to 3 form the coin row and 4 to 6 form the video row, and each index matches
    /// the chest slot with the same number.
    /// </summary>
    private GameObject ButtonPick1;
    private GameObject ButtonPick2;
    private GameObject ButtonPick3;
    private GameObject ButtonPick4;
    private GameObject ButtonPick5;
    private GameObject ButtonPick6;
    private GameObject ButtonNext1;
    private GameObject ButtonNext2;
    private GameObject ButtonAbort;
    private GameObject ButtonShare;
    /// <summary>
    /// Each ChestN is the animated chest at ChestHolderN/holder/chest. A pick plays its
    /// "ChestAnimation" state, and setupForTwoChests can put a second-row chest into
    /// "OpenIdleAnimation".
    /// </summary>
    private GameObject Chest1;
    private GameObject Chest2;
    private GameObject Chest3;
    private GameObject Chest4;
    private GameObject Chest5;
    private GameObject Chest6;
    /// <summary>
    /// The outer slot objects receive the entrance, enlarge, drop and shrink tweens.
    /// </summary>
    private GameObject ChestHolder1;
    private GameObject ChestHolder2;
    private GameObject ChestHolder3;
    private GameObject ChestHolder4;
    private GameObject ChestHolder5;
    private GameObject ChestHolder6;
    /// <summary>
    /// The "_2" fields hold the inner "holder" child of each slot. Only the left and right slots
    /// slide it sideways when picked.
    /// </summary>
    private GameObject ChestHolder1_2;
    private GameObject ChestHolder2_2;
    private GameObject ChestHolder3_2;
    private GameObject ChestHolder4_2;
    private GameObject ChestHolder5_2;
    private GameObject ChestHolder6_2;
    private GameObject UnlockHolder;
    private GameObject UnlockHolder2;
    /// <summary>
    /// CharHolderSub parents the instantiated character and spins in Update while it is active.
    /// </summary>
    private GameObject CharHolderSub;
    private GameObject BonusHolderSub;
    private GameObject BonusHolderBoard1;
    private GameObject BonusHolderBoard2;
    private GameObject BonusHolderBoard3;
    private GameObject logo;
    private GameObject BlackFader;
    private GameObject Background;
    private GameObject GfxSwirl;
    /// <summary>
    /// This is the character instance currently on display. animUnlockHolder destroys it before the
    /// next reveal.
    /// </summary>
    private GameObject UnlockedChar;
    private GameObject TextCharName;
    private GameObject TextNew;
    private GameObject TextTryAgain;
    /// <summary>
    /// The screenshot camera is active only between MakeScreenshot and the end of ShareScreenshot.
    /// </summary>
    private Camera screenshotCamera;
    /// <summary>
    /// It is 0 until the first pick and then 1, 2 or 3. setupForTwoChests uses it to mark the
    /// matching slot in the second row.
    /// </summary>
    private int firstChestPickId;
    /// <summary>
    /// It is set to 4, 5 or 6 before the ad plays, and VideoAdFinished reads it to choose which
    /// chest opens. Any other value opens nothing.
    /// </summary>
    private int secondChestPickId;
    private bool isAskingForPermission;
    /// <summary>
    /// showCharacter sets it to true whenever it unlocks a new character, on either pick.
    /// OpenChestChoice then raises the bonus chance and drops the guaranteed second-pick character.
    /// </summary>
    private bool characterInFirstChest;
    /// <summary>
    /// Each character reveal sets it to true for a repeat and false for a new unlock. Because it is
    /// static, the value outlives this screen.
    /// </summary>
    public static bool OLD_CHARACTER;
    /// <summary>
    /// The prefabs are indexed by character id minus one, so id 1 uses chars[0].
    /// </summary>
    public GameObject[] chars;

    // Use this for initialization
    void Start()
    {
        // All lookups go by scene name. GameObject.Find returns null for a missing or inactive
        // object, so renaming one in the scene makes the later calls on it throw.
        UIHeadline1 = GameObject.Find("Headline1");
        UIHeadline2 = GameObject.Find("Headline2");
        ButtonPick1 = GameObject.Find("ButtonPick1");
        ButtonPick2 = GameObject.Find("ButtonPick2");
        ButtonPick3 = GameObject.Find("ButtonPick3");
        ButtonPick4 = GameObject.Find("ButtonPick4");
        ButtonPick5 = GameObject.Find("ButtonPick5");
        ButtonPick6 = GameObject.Find("ButtonPick6");
        ButtonNext1 = GameObject.Find("ButtonNext1");
        ButtonNext2 = GameObject.Find("ButtonNext2");
        ButtonAbort = GameObject.Find("ButtonAbort");
        ButtonShare = GameObject.Find("ButtonShare");
        ChestHolder1 = GameObject.Find("ChestHolder1");
        ChestHolder2 = GameObject.Find("ChestHolder2");
        ChestHolder3 = GameObject.Find("ChestHolder3");
        ChestHolder4 = GameObject.Find("ChestHolder4");
        ChestHolder5 = GameObject.Find("ChestHolder5");
        ChestHolder6 = GameObject.Find("ChestHolder6");
        Chest1 = GameObject.Find("ChestHolder1/holder/chest");
        Chest2 = GameObject.Find("ChestHolder2/holder/chest");
        Chest3 = GameObject.Find("ChestHolder3/holder/chest");
        Chest4 = GameObject.Find("ChestHolder4/holder/chest");
        Chest5 = GameObject.Find("ChestHolder5/holder/chest");
        Chest6 = GameObject.Find("ChestHolder6/holder/chest");
        logo = GameObject.Find("Logo");
        // GetComponent is called immediately, so ScreenshotCamera must be active in the scene when
        // Start runs. It is switched off a few lines below.
        screenshotCamera = GameObject.Find("ScreenshotCamera").GetComponent<Camera>();

        ChestHolder1_2 = GameObject.Find("ChestHolder1/holder");
        ChestHolder2_2 = GameObject.Find("ChestHolder2/holder");
        ChestHolder3_2 = GameObject.Find("ChestHolder3/holder");
        ChestHolder4_2 = GameObject.Find("ChestHolder4/holder");
        ChestHolder5_2 = GameObject.Find("ChestHolder5/holder");
        ChestHolder6_2 = GameObject.Find("ChestHolder6/holder");
        UnlockHolder = GameObject.Find("UnlockHolder");
        UnlockHolder2 = GameObject.Find("UnlockHolder2");
        CharHolderSub = GameObject.Find("CharHolderSub");
        BonusHolderSub = GameObject.Find("BonusHolderSub");
        BonusHolderBoard1 = GameObject.Find("bonusBoard1");
        BonusHolderBoard2 = GameObject.Find("bonusBoard2");
        BonusHolderBoard3 = GameObject.Find("bonusBoard3");
        TextCharName = GameObject.Find("TextCharName");
        TextNew = GameObject.Find("TextNew");
        TextTryAgain = GameObject.Find("TextTryAgain");
        Background = GameObject.Find("bg");
        BlackFader = GameObject.Find("Blackfader");
        GfxSwirl = GameObject.Find("Gfx_swirl");

        // The second row and the result panels start hidden. setupForTwoChests and the reveal
        // methods switch them back on.
        UnlockHolder.SetActive(false);
        UnlockHolder2.SetActive(false);
        ButtonNext1.SetActive(false);
        ButtonNext2.SetActive(false);
        ChestHolder4.SetActive(false);
        ChestHolder5.SetActive(false);
        ChestHolder6.SetActive(false);
        ButtonPick4.SetActive(false);
        ButtonPick5.SetActive(false);
        ButtonPick6.SetActive(false);
        ButtonAbort.SetActive(false);
        ButtonShare.SetActive(false);
        TextTryAgain.SetActive(false);
        screenshotCamera.gameObject.SetActive(false);
        characterInFirstChest = false;

        // The fader fades out over BLACKFADER_FADE_SPEED, and HideFader deactivates it after the
        // same delay so it stops covering the screen once the fade has had time to finish.
        RCTween.FadeOut(BlackFader, Settings.BLACKFADER_FADE_SPEED, 0, "linear", 0);
        StartCoroutine(HideFader(Settings.BLACKFADER_FADE_SPEED));

        // This 1.2 scale is the resting size: hideUnlockHolder returns the background to it,
        // animUnlockHolder enlarges it to 1.6, and Hide enlarges it to 2.
        RCTweenObject tweenObj = new RCTweenObject(1.2f, 1.2f, 1.2f, 0.9f, 0, RCTween.EaseType_easeOutElastic, false);
        RCTween.ScaleTo(Background, tweenObj);

        // The result panels start at zero scale so that animUnlockHolder grows them from nothing.
        Vector3 tempVec3 = new Vector3(0, 0, 0);
        UnlockHolder.transform.localScale = tempVec3;
        UnlockHolder2.transform.localScale = tempVec3;

        UIHeadline1.SetActive(true);
        UIHeadline2.SetActive(false);
        // The entrance is staggered: the headline at 0.2 s, the buttons at 0.8, 0.9 and 1.0 s, and
        // the chests at 0.4, 0.6 and 0.9 s, each chest with a woosh at the same delay.
        AnimIn(UIHeadline1, 0.2f, 5f);
        AnimIn(ButtonPick1, 0.8f, 5f);
        AnimIn(ButtonPick2, 0.9f, 5f);
        AnimIn(ButtonPick3, 1.0f, 5f);

        AnimInChest(ChestHolder1, 0.4f);
        AnimInChest(ChestHolder2, 0.6f);
        AnimInChest(ChestHolder3, 0.9f);
        // A value of 0 means nothing is picked yet, so no second-row slot is marked.
        firstChestPickId = 0;

        SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_Woosh1, 0.4f);
        SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_Woosh1, 0.6f);
        SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_Woosh1, 0.9f);

        TextCharName.GetComponent<Text>().text = "";

        // All six buttons start locked. EnableButtons1 unlocks only the first three, 1.5 s from
        // now, which is after the last button's 1.0 s entrance delay.
        ButtonPick1.GetComponent<Button>().interactable = false;
        ButtonPick2.GetComponent<Button>().interactable = false;
        ButtonPick3.GetComponent<Button>().interactable = false;
        ButtonPick4.GetComponent<Button>().interactable = false;
        ButtonPick5.GetComponent<Button>().interactable = false;
        ButtonPick6.GetComponent<Button>().interactable = false;
        StartCoroutine(EnableButtons1(1.5f));
    }

    private IEnumerator EnableButtons1(float delay)
    {
        yield return new WaitForSeconds(delay);
        ButtonPick1.GetComponent<Button>().interactable = true;
        ButtonPick2.GetComponent<Button>().interactable = true;
        ButtonPick3.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// setupForTwoChests starts this coroutine. VideoAdAborted unlocks the same three buttons
    /// directly.
    /// </summary>
    private IEnumerator EnableButtons2(float delay)
    {
        yield return new WaitForSeconds(delay);
        ButtonPick4.GetComponent<Button>().interactable = true;
        ButtonPick5.GetComponent<Button>().interactable = true;
        ButtonPick6.GetComponent<Button>().interactable = true;
    }

    private IEnumerator HideFader(float delay)
    {
        yield return new WaitForSeconds(delay);
        BlackFader.SetActive(false);
    }


    /// <summary>
    /// The target scales up from zero while dropping from 10 units above its current y, using the
    /// same duration and delay so both finish together. For example, a chest resting at y 2 starts
    /// at y 12.
    /// </summary>
    private void AnimInChest(GameObject target, float delay)
    {
        RCTween.ScaleFrom(target, new RCTweenObject(0, 0, 0, 0.9f, delay, RCTween.EaseType_easeOutElastic, true));
        RCTween.MoveFrom(target, new RCTweenObject(RCTween.NULL, target.transform.position.y + 10f, RCTween.NULL, 0.9f, delay, RCTween.EaseType_easeOutElastic, false));
    }

    // Update is called once per frame
    void Update()
    {
        // The rotation is 60 degrees per second about z, scaled by deltaTime so the speed does not
        // depend on frame rate. Nothing spins while its panel is inactive.
        if (GfxSwirl.activeInHierarchy)
        {
            GfxSwirl.transform.Rotate(0, 0, 60f * Time.deltaTime);
        }

        if (CharHolderSub.activeInHierarchy)
        {
            CharHolderSub.transform.Rotate(0, 0, 60f * Time.deltaTime);
        }
    }

    /// <summary>
    /// The order of the checks sets their priority; the first match decides. On the first pick with
    /// characters still locked and a collected count other than one, there is a 30% bonus roll. On
    /// the second pick, after the first gave a bonus or a repeat character, a character is certain.
    /// On the second pick after a new unlock, the bonus chance is 70%.
    /// </summary>
    private void OpenChestChoice(bool first)
    {
        Debug.Log("-------------------");
        Debug.Log("-- OPEN CHEST // CharsLockedCount: " + CharacterUnlocker.instance.CharsLockedCount());
        Debug.Log("-- OPEN CHEST // CharsCollectedCount: " + CharacterUnlocker.instance.CharsCollectedCount());

        float bonusChance = 0.3f;
        if (characterInFirstChest)
        {
            bonusChance = 0.7f;
        }

        // A collected count of exactly one always gives a character, ahead of every other rule.
        if (CharacterUnlocker.instance.CharsCollectedCount() == 1)
        {
            Debug.Log("-- * FIRST Character = Character");
            showCharacter();
        }
        else if (CharacterUnlocker.instance.CharsLockedCount() <= 0)
        {
            Debug.Log("-- * BONUS all characters unlocked");
            showBonus();
        }
        else if (!first && !characterInFirstChest)
        {
            Debug.Log("-- * CHARACTER 100% in 2nd Chest");
            showCharacter();
        }
        else if (Random.value < bonusChance)
        {
            Debug.Log("-- * BONUS by roll (" + bonusChance + ")");
            showBonus();
        }
        else
        {
            Debug.Log("-- * CHARACTER by roll");
            showCharacter();
        }

        Debug.Log("-------------------");
    }

    /// <summary>
    /// This coin-row handler records the slot, charges the chest price once, and reveals the result
    /// immediately with first set to true. PickChest2 and PickChest3 differ only in the slot.
    /// </summary>
    public void PickChest1()
    {
        MGF.analytics.TrackEvent("Open Chests: Open with coins");
        firstChestPickId = 1;
        Chest1.GetComponent<Animator>().Play("ChestAnimation");
        removeCoins();
        moveChest1();
        hideButtons1();
        OpenChestChoice(true);
    }

    public void PickChest2()
    {
        MGF.analytics.TrackEvent("Open Chests: Open with coins");
        firstChestPickId = 2;
        Chest2.GetComponent<Animator>().Play("ChestAnimation");
        removeCoins();
        moveChest2();
        hideButtons1();
        OpenChestChoice(true);
    }

    public void PickChest3()
    {
        MGF.analytics.TrackEvent("Open Chests: Open with coins");
        firstChestPickId = 3;
        Chest3.GetComponent<Animator>().Play("ChestAnimation");
        removeCoins();
        moveChest3();
        hideButtons1();
        OpenChestChoice(true);
    }

    /// <summary>
    /// This video-row handler only records the slot. Nothing opens until VideoAdFinished runs.
    /// </summary>
    public void PickChest4()
    {
        secondChestPickId = 4;
        ShowVideo();
    }

    public void PickChest5()
    {
        secondChestPickId = 5;
        ShowVideo();
    }

    public void PickChest6()
    {
        secondChestPickId = 6;
        ShowVideo();
    }

    /// <summary>
    /// The second row is offered only when an ad is ready; otherwise the screen closes straight
    /// away.
    /// </summary>
    public void onNextButton()
    {
        if (MGF.ads.IsUnskippableVideoAdReady())
        {
            setupForTwoChests();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// The row and the abort button are locked while the ad runs, so no further pick or exit can
    /// start. The handlers are subscribed before the show call so that a result reported after it
    /// reaches this screen.
    /// </summary>
    private void ShowVideo()
    {
        ButtonPick4.GetComponent<Button>().interactable = false;
        ButtonPick5.GetComponent<Button>().interactable = false;
        ButtonPick6.GetComponent<Button>().interactable = false;
        ButtonAbort.GetComponent<Button>().interactable = false;

        MGF.analytics.TrackEvent("Open Chests: Open with video");
        MGF.ads.OnUnskippableVideoAdAbortedEvent += VideoAdAborted;
        MGF.ads.OnUnskippableVideoAdFinishedEvent += VideoAdFinished;
        MGF.ads.ShowUnskippableVideoAd();
    }

    /// <summary>
    /// Both handlers are removed first, so a later ad event cannot trigger this screen again. The
    /// buttons stay locked because hideButtons2 hides the row anyway.
    /// </summary>
    private void VideoAdFinished()
    {
        MGF.ads.OnUnskippableVideoAdAbortedEvent -= VideoAdAborted;
        MGF.ads.OnUnskippableVideoAdFinishedEvent -= VideoAdFinished;

        switch (secondChestPickId)
        {
            case 4:
                Chest4.GetComponent<Animator>().Play("ChestAnimation");
                moveChest4();
                hideButtons2();
                OpenChestChoice(false);
                break;
            case 5:
                Chest5.GetComponent<Animator>().Play("ChestAnimation");
                moveChest5();
                hideButtons2();
                OpenChestChoice(false);
                break;
            case 6:
                Chest6.GetComponent<Animator>().Play("ChestAnimation");
                moveChest6();
                hideButtons2();
                OpenChestChoice(false);
                break;
        }
    }

    private void VideoAdAborted()
    {
        // The handlers are removed here as well, so the next ShowVideo subscribes each handler
        // exactly once.
        MGF.ads.OnUnskippableVideoAdAbortedEvent -= VideoAdAborted;
        MGF.ads.OnUnskippableVideoAdFinishedEvent -= VideoAdFinished;

        // The bonus row and the abort button work again, to pick once more or leave.
        ButtonPick4.GetComponent<Button>().interactable = true;
        ButtonPick5.GetComponent<Button>().interactable = true;
        ButtonPick6.GetComponent<Button>().interactable = true;
        ButtonAbort.GetComponent<Button>().interactable = true;
    }


    /// <summary>
    /// The balance is clamped at zero. A stored 30 against a price of 50 is saved as 0, not as -30.
    /// </summary>
    private void removeCoins()
    {
        int coinCount = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount) - Settings.CHEST_PRICE;
        coinCount = Mathf.Max(0, coinCount);
        PlayerPrefs.SetInt(PlayerPrefsKeys.CoinCount, coinCount);

        // Each achievement receives the chest price divided by its own threshold and multiplied by
        // 100, once per charged pick.
        MGF.achievements.UpdateAchievement("coins_spent_1", (Settings.CHEST_PRICE / Settings.ACHIEVEMENT_COINS_SPENT_1) * 100d, true);
        MGF.achievements.UpdateAchievement("coins_spent_2", (Settings.CHEST_PRICE / Settings.ACHIEVEMENT_COINS_SPENT_2) * 100d, true);
        MGF.achievements.UpdateAchievement("coins_spent_3", (Settings.CHEST_PRICE / Settings.ACHIEVEMENT_COINS_SPENT_3) * 100d, true);
    }

    /// <summary>
    /// The inner holder slides to x 300 over 1 s. The slot enlarges to 1.4 after 0.4 s and drops 60
    /// units after 0.6 s, while the other two slots shrink to zero within 0.5 s.
    /// </summary>
    private void moveChest1()
    {
        RCTween.MoveTo(ChestHolder1_2, new RCTweenObject(300, RCTween.NULL, RCTween.NULL, 1, 0, RCTween.EaseType_easeInOutBack, true));
        RCTween.ScaleTo(ChestHolder1, new RCTweenObject(1.4f, 1.4f, 1.4f, 1.4f, 0.4f, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveBy(ChestHolder1, new RCTweenObject(RCTween.NULL, -60, RCTween.NULL, 1, 0.6f, RCTween.EaseType_easeInBack, true));
        RCTween.ScaleTo(ChestHolder2, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
        RCTween.ScaleTo(ChestHolder3, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
    }

    /// <summary>
    /// The middle slot has no sideways slide, and its enlarge starts without the 0.4 s delay the
    /// outer slots use.
    /// </summary>
    private void moveChest2()
    {
        RCTween.ScaleTo(ChestHolder2, new RCTweenObject(1.4f, 1.4f, 1.4f, 1.4f, 0, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveBy(ChestHolder2, new RCTweenObject(RCTween.NULL, -60, RCTween.NULL, 1, 0.6f, RCTween.EaseType_easeInBack, true));

        RCTween.ScaleTo(ChestHolder1, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
        RCTween.ScaleTo(ChestHolder3, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
    }

    /// <summary>
    /// This mirrors moveChest1, with the slide going to x -300.
    /// </summary>
    private void moveChest3()
    {
        RCTween.MoveTo(ChestHolder3_2, new RCTweenObject(-300, RCTween.NULL, RCTween.NULL, 1, 0, RCTween.EaseType_easeInOutBack, true));
        RCTween.ScaleTo(ChestHolder3, new RCTweenObject(1.4f, 1.4f, 1.4f, 1.4f, 0.4f, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveBy(ChestHolder3, new RCTweenObject(RCTween.NULL, -60, RCTween.NULL, 1, 0.6f, RCTween.EaseType_easeInBack, true));

        RCTween.ScaleTo(ChestHolder1, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
        RCTween.ScaleTo(ChestHolder2, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
    }

    /// <summary>
    /// moveChest4 to moveChest6 repeat the first-row movements for the second row, with the same
    /// timings.
    /// </summary>
    private void moveChest4()
    {
        RCTween.MoveTo(ChestHolder4_2, new RCTweenObject(300, RCTween.NULL, RCTween.NULL, 1, 0, RCTween.EaseType_easeInOutBack, true));
        RCTween.ScaleTo(ChestHolder4, new RCTweenObject(1.4f, 1.4f, 1.4f, 1.4f, 0.4f, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveBy(ChestHolder4, new RCTweenObject(RCTween.NULL, -60, RCTween.NULL, 1f, 0.6f, RCTween.EaseType_easeInBack, true));

        RCTween.ScaleTo(ChestHolder5, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
        RCTween.ScaleTo(ChestHolder6, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
    }

    private void moveChest5()
    {
        RCTween.ScaleTo(ChestHolder5, new RCTweenObject(1.4f, 1.4f, 1.4f, 1.4f, 0.4f, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveBy(ChestHolder5, new RCTweenObject(RCTween.NULL, -60, RCTween.NULL, 1, 0.6f, RCTween.EaseType_easeInBack, true));

        RCTween.ScaleTo(ChestHolder4, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
        RCTween.ScaleTo(ChestHolder6, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
    }

    private void moveChest6()
    {
        RCTween.MoveTo(ChestHolder6_2, new RCTweenObject(-300, RCTween.NULL, RCTween.NULL, 1, 0, RCTween.EaseType_easeInOutBack, true));
        RCTween.ScaleTo(ChestHolder6, new RCTweenObject(1.4f, 1.4f, 1.4f, 1.4f, 0.4f, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveBy(ChestHolder6, new RCTweenObject(RCTween.NULL, -60, RCTween.NULL, 1, 0.6f, RCTween.EaseType_easeInBack, true));

        RCTween.ScaleTo(ChestHolder4, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
        RCTween.ScaleTo(ChestHolder5, new RCTweenObject(0, 0, 0, 0.5f, 0, RCTween.EaseType_easeInBack, false));
    }

    /// <summary>
    /// animUnlockHolder must run before Instantiate below, because it destroys UnlockedChar. Called
    /// afterwards, it would destroy the character just created.
    /// </summary>
    private void showCharacter()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);
        animUnlockHolder();

        // The first band matching the locked count decides, and the roll must exceed its threshold
        // to give a repeat. With 3 locked, a roll of 0.55 gives a repeat (50% odds). With 7
        // locked, the odds are 40%; with 25 locked, 20%. From 40 locked upward, every reveal is
        // new.
        float roll = Random.value;
        bool unlockNewChar = true;
        if (CharacterUnlocker.instance.CharsLockedCount() < 5 && roll > 0.5f)
        {
            unlockNewChar = false;
        }
        else if (CharacterUnlocker.instance.CharsLockedCount() < 10 && roll > 0.6f)
        {
            unlockNewChar = false;
        }
        else if (CharacterUnlocker.instance.CharsLockedCount() < 20 && roll > 0.7f)
        {
            unlockNewChar = false;
        }
        else if (CharacterUnlocker.instance.CharsLockedCount() < 30 && roll > 0.8f)
        {
            unlockNewChar = false;
        }
        else if (CharacterUnlocker.instance.CharsLockedCount() < 40 && roll > 0.9f)
        {
            unlockNewChar = false;
        }

        OLD_CHARACTER = !unlockNewChar;

        int unlockedId;
        if (unlockNewChar)
        {
            unlockedId = CharacterUnlocker.instance.UnlockNewCharacter();
            TextNew.SetActive(true);
            TextTryAgain.SetActive(false);
            // This is set on a new unlock from either chest, and OpenChestChoice reads it on the
            // next pick.
            characterInFirstChest = true;
            ButtonShare.SetActive(true);
            // The share button appears only after a new character, 2.1 s after the reveal starts.
            AnimIn(ButtonShare, 2.1f, 5f);
        }
        else
        {
            unlockedId = CharacterUnlocker.instance.UnlockOldCharacter();
            TextNew.SetActive(false);
            TextTryAgain.SetActive(true);
        }

        // Ids are 1-based. An id of 0, or one above chars.Length, throws here.
        GameObject prefab = chars[unlockedId - 1];
        string chartext = "DETAILED UNLOCKED CHARS:\n";
        for (int i = 0; i < chars.Length; i++)
        {
            chartext += i + ":" + PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedChar + i) + "\n";
        }
        // The character spawns at the world origin and is then parented. SetParent keeps world
        // values, so its local rotation, position and scale are reset so it sits at
        // CharHolderSub's origin.
        UnlockedChar = GameObject.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
        UnlockedChar.transform.SetParent(CharHolderSub.transform);
        UnlockedChar.transform.localEulerAngles = new Vector3(0, 0, 0);
        UnlockedChar.transform.localPosition = new Vector3(0, 0, 0);
        UnlockedChar.transform.localScale = new Vector3(1, 1, 1);

        // This is the display angle. OnShare turns the holder to (270, 245, 0) before capturing.
        CharHolderSub.transform.localEulerAngles = new Vector3(270, 150, 0);

        // The swirl is at scale 1 behind a character and scale 1.8 behind a bonus.
        GfxSwirl.transform.localScale = new Vector3(1, 1, 1);

        // CharNames uses the same id-minus-one indexing as chars.
        TextCharName.GetComponent<Text>().text = CharacterInfo.CharNames[unlockedId - 1];
    }

    private void showBonus()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);
        // All three boards are hidden and then at most one is shown. A powerup string matching
        // none of the three constants leaves no board visible.
        string unlockedPowerup = PowerupManager.instance.UnlockPowerup();

        BonusHolderBoard1.SetActive(false);
        BonusHolderBoard2.SetActive(false);
        BonusHolderBoard3.SetActive(false);

        TextNew.SetActive(false);
        TextTryAgain.SetActive(false);
        if (unlockedPowerup == PowerupManager.POWERUP_MORE_COINS)
        {
            BonusHolderBoard1.SetActive(true);
        }
        else if (unlockedPowerup == PowerupManager.POWERUP_CART)
        {
            BonusHolderBoard2.SetActive(true);
        }
        else if (unlockedPowerup == PowerupManager.POWERUP_POWER_PUNCH)
        {
            BonusHolderBoard3.SetActive(true);
        }

        // animUnlockHolder deactivates BonusHolderSub, so the holder is reactivated after that
        // call.
        animUnlockHolder();
        BonusHolderSub.SetActive(true);
        GfxSwirl.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        // The bonus holder turns by 15 around y over 2 s.
        RCTween.RotateBy(BonusHolderSub, new RCTweenObject(RCTween.NULL, 15f, RCTween.NULL, 2f, 0, RCTween.EaseType_easeInOutQuad, true));

        TextCharName.GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Both panels are placed 310 units below centre. After 1.35 s they rise to y 0 and scale to an
    /// absolute 90, starting from the zero scale set in Start or by hideUnlockHolder.
    /// </summary>
    private void animUnlockHolder()
    {
        UnlockHolder.SetActive(true);
        UnlockHolder2.SetActive(true);
        BonusHolderSub.SetActive(false);

        UnlockHolder.transform.localPosition = new Vector3(0, -310f, 0);
        UnlockHolder2.transform.localPosition = new Vector3(0, -310f, 0);

        RCTween.ScaleTo(Background, new RCTweenObject(1.6f, 1.6f, 1.6f, 1.4f, 0.4f, RCTween.EaseType_easeOutElastic, false));

        RCTween.MoveTo(UnlockHolder, new RCTweenObject(RCTween.NULL, 0, RCTween.NULL, 1, 1.35f, RCTween.EaseType_easeOutBack, true));
        RCTween.ScaleTo(UnlockHolder, new RCTweenObject(90, 90, 90, 0.9f, 1.35f, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveTo(UnlockHolder2, new RCTweenObject(RCTween.NULL, 0, RCTween.NULL, 1, 1.35f, RCTween.EaseType_easeOutBack, true));
        RCTween.ScaleTo(UnlockHolder2, new RCTweenObject(90, 90, 90, 0.9f, 1.35f, RCTween.EaseType_easeOutElastic, false));

        // Unity's object test is false both for null and for an already destroyed instance, so
        // repeated calls are fine.
        if (UnlockedChar)
        {
            Destroy(UnlockedChar);
        }
    }

    /// <summary>
    /// The background returns to its resting 1.2 and both panels shrink to zero. UnlockedChar is
    /// not destroyed here; it stays under the shrunken panel until the next reveal.
    /// </summary>
    private void hideUnlockHolder()
    {
        RCTween.ScaleTo(Background, new RCTweenObject(1.2f, 1.2f, 1.2f, 1, 0, RCTween.EaseType_easeOutElastic, false));
        RCTween.ScaleTo(UnlockHolder, new RCTweenObject(0, 0, 0, 0.6f, 0, RCTween.EaseType_easeInOutBack, false));
        RCTween.ScaleTo(UnlockHolder2, new RCTweenObject(0, 0, 0, 0.6f, 0, RCTween.EaseType_easeInOutBack, false));
        TextCharName.GetComponent<Text>().text = "";

        TextNew.SetActive(false);
        TextTryAgain.SetActive(false);

        ButtonShare.SetActive(false);
    }

    private void hideButtons1()
    {
        // The headline moves up to y 1200 within 0.3 s.
        RCTween.MoveTo(UIHeadline1, new RCTweenObject(RCTween.NULL, 1200, RCTween.NULL, 0.3f, 0, RCTween.EaseType_easeInBack, true));

        ButtonPick1.SetActive(false);
        ButtonPick2.SetActive(false);
        ButtonPick3.SetActive(false);
        ButtonNext1.SetActive(true);
        // ButtonNext1 is activated now, and its entrance uses a 2.1 s delay, matching the share
        // button's.
        AnimIn(ButtonNext1, 2.1f, 5f);
    }

    private void hideButtons2()
    {
        RCTween.MoveTo(UIHeadline2, new RCTweenObject(RCTween.NULL, 1200, RCTween.NULL, 0.3f, 0, RCTween.EaseType_easeInBack, true));

        ButtonAbort.SetActive(false);
        ButtonPick4.SetActive(false);
        ButtonPick5.SetActive(false);
        ButtonPick6.SetActive(false);
        // ButtonNext2 stays inactive until the coroutine activates it after 2.1 s, so it cannot be
        // pressed during the reveal.
        StartCoroutine(AnimInLastButton(2.1f));
    }

    private IEnumerator AnimInLastButton(float delay)
    {
        yield return new WaitForSeconds(delay);
        ButtonNext2.SetActive(true);
        AnimIn(ButtonNext2, 0f, 5f);
    }

    /// <summary>
    /// The slot matching the first pick cannot be picked and shows its chest already open. For
    /// example, a first pick of 2 hides ButtonPick5 and puts Chest5 in "OpenIdleAnimation", leaving
    /// only slots 4 and 6.
    /// </summary>
    private void setupForTwoChests()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);
        UIHeadline1.SetActive(false);
        UIHeadline2.SetActive(true);
        AnimIn(UIHeadline2, 0.3f, 2.5f);
        ButtonNext1.SetActive(false);

        ChestHolder4.SetActive(true);
        ChestHolder5.SetActive(true);
        ChestHolder6.SetActive(true);
        ButtonPick4.SetActive(firstChestPickId != 1);
        ButtonPick5.SetActive(firstChestPickId != 2);
        ButtonPick6.SetActive(firstChestPickId != 3);
        ButtonAbort.SetActive(true);
        if (firstChestPickId == 1)
            Chest4.GetComponent<Animator>().Play("OpenIdleAnimation");
        if (firstChestPickId == 2)
            Chest5.GetComponent<Animator>().Play("OpenIdleAnimation");
        if (firstChestPickId == 3)
            Chest6.GetComponent<Animator>().Play("OpenIdleAnimation");

        AnimIn(ButtonAbort, 0.9f, 5f);
        AnimIn(ButtonPick4, 0.8f, 5f);
        AnimIn(ButtonPick5, 0.9f, 5f);
        AnimIn(ButtonPick6, 1.0f, 5f);

        AnimInChest(ChestHolder4, 0.5f);
        AnimInChest(ChestHolder5, 0.7f);
        AnimInChest(ChestHolder6, 0.9f);

        SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_Woosh1, 0.5f);
        SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_Woosh1, 0.7f);
        SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_Woosh1, 0.9f);

        // This clears the first result before the second row comes in.
        hideUnlockHolder();
        StartCoroutine(EnableButtons2(1.5f));
    }

    public void close()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);
        Hide();
    }

    /// <summary>
    /// This is the same exit as close, but it also tracks that the second row was declined.
    /// </summary>
    public void CloseBonusChestsPressed()
    {
        MGF.analytics.TrackEvent("Open Chests: No bonus chests");
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);
        Hide();
    }

    /// <summary>
    /// HideFader deactivated the fader, so it is reactivated before fading in over 0.7 s. The scene
    /// change waits for the background's scale-to-2 tween to complete.
    /// </summary>
    private void Hide()
    {
        ButtonAbort.SetActive(false);
        ButtonNext2.SetActive(false);
        ButtonShare.SetActive(false);
        BlackFader.SetActive(true);
        RCTween.FadeIn(BlackFader, 0.7f, 0, "linear", 1);

        RCTweenObject tweenObj = new RCTweenObject(2, 2, 2, 0.7f, 0, RCTween.EaseType_easeInBack, false);

        // goBackToGame is the completion callback of this tween, invoked on this screen's
        // GameObject.
        tweenObj.oncomplete = goBackToGame;
        tweenObj.oncompletetarget = gameObject;
        RCTween.ScaleTo(Background, tweenObj);

        TextCharName.GetComponent<Text>().text = "";
        TextNew.SetActive(false);
        TextTryAgain.SetActive(false);
    }

    void goBackToGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void OnShare()
    {
        // The character is turned to a different angle for the capture than the (270, 150, 0) used
        // on screen.
        CharHolderSub.transform.localEulerAngles = new Vector3(270, 245, 0);
        MakeScreenshot();
    }

    /// <summary>
    /// The screenshot label copies the displayed name. The camera, at screen size with a 24-bit
    /// depth buffer, renders into the new texture, and reading it is deferred to the coroutine.
    /// </summary>
    private void MakeScreenshot()
    {
        GameObject.Find("TextCharNameScreenshot").GetComponent<Text>().text = TextCharName.GetComponent<Text>().text;
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        screenshotCamera.gameObject.SetActive(true);
        screenshotCamera.targetTexture = rt;
        screenshotCamera.Render();
        screenshotCamera.Render();
        StartCoroutine(ShareScreenshot(rt));
    }

    IEnumerator ShareScreenshot(RenderTexture rt)
    {
        // The read waits until the end of the frame, after rendering has finished.
        yield return new WaitForEndOfFrame();

        Texture2D screenshot = null;

        screenshot = ScreenshotTool.instance.TakeScreenshot(rt);
        // The camera is detached from the texture before the texture is destroyed, and then
        // switched off again until the next share.
        screenshotCamera.targetTexture = null;
        Destroy(rt);
        screenshotCamera.gameObject.SetActive(false);

        string shareText = I2.Loc.ScriptLocalization.share_character_unlocked_text;
        // The "[name]" placeholder in the localized text is replaced with the displayed name, and
        // a hashtag is appended.
        shareText = shareText.Replace("[name]", TextCharName.GetComponent<Text>().text);
        shareText += " #ruinsahead";

        // The text gets a second line before being passed, with the captured texture, to the
        // sharing service.
        MGF.sharing.ShareTextAndImage("Ruins Ahead", shareText + "\n" + "http://studio.example/ruinsahead", screenshot);
    }



}

/*
 * Runs the bundle-opening screen: the chest appears, onOpen grants the bundle's contents and
 * reveals the first item, and each Next press steps nextId through the items until close fades out
 * and loads the character selection scene. IS_GOLDEN_BUNDLE picks the flow: the golden bundle
 * shows the golden monkey at step 0, characters at 1–3, bonus boards at 4–6 and coins at 7,
 * closing at 8; the starter bundle starts at step 1 and closes at 7. Between items
 * hideUnlockHolder shrinks the display, and its tween's completion calls onNext2 to show the next
 * one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIOpenBundle : UIAnims
{
    /// <summary>
    /// Static, so it can be set before this scene loads; Start, UnlockContent, onOpen and onNext
    /// all read it.
    /// </summary>
    public static bool IS_GOLDEN_BUNDLE = true;

    GameObject UIHeadline;
    GameObject ButtonNext;
    GameObject ButtonOpen;

    Text HeadlineText;

    GameObject Chest;
    GameObject ChestHolder;
    GameObject ChestHolder_2;
    GameObject UnlockHolder;
    GameObject UnlockHolder2;
    GameObject CharHolderSub;
    GameObject BonusHolderSub;
    GameObject CoinHolderSub;
    GameObject BonusHolderBoard1;
    GameObject BonusHolderBoard2;
    GameObject BonusHolderBoard3;
    GameObject BlackFader;
    GameObject Background;

    GameObject GfxSwirl;

    GameObject UnlockedChar;
    GameObject TextCharName;
    GameObject TextNew;

    /// <summary>
    /// Step counter for the reveal sequence; onNext2 maps each value to an item.
    /// </summary>
    int nextId; 

    /// <summary>
    /// Character ids from CharacterUnlocker, used 1-based as indexes into chars; -1 means no locked
    /// character was left for this slot.
    /// </summary>
    int unlockCharacterId1 = -1;
    int unlockCharacterId2 = -1;
    int unlockCharacterId3 = -1;
    /// <summary>
    /// False until the first character is shown; while false, animUnlockHolder adds a 1 s delay and
    /// skips the unlock sound.
    /// </summary>
    bool firstCharacterShown;

    /// <summary>
    /// Character prefabs, indexed by character id minus one.
    /// </summary>
    public GameObject[] chars;

    // Use this for initialization
    void Start ()
    {
        UIHeadline = GameObject.Find("Headline");
        HeadlineText = GameObject.Find("HeadlineText").GetComponent<Text>();

        ButtonNext = GameObject.Find("ButtonNext");
        ButtonOpen = GameObject.Find("ButtonOpen"); 

        ChestHolder = GameObject.Find("ChestHolder");
        Chest = GameObject.Find("ChestHolder/holder/chest"); 


        ChestHolder_2 = GameObject.Find("ChestHolder/holder");

        UnlockHolder = GameObject.Find("UnlockHolder");
        UnlockHolder2 = GameObject.Find("UnlockHolder2");

        CharHolderSub = GameObject.Find("CharHolderSub");
        BonusHolderSub = GameObject.Find("BonusHolderSub");
        CoinHolderSub = GameObject.Find("CoinHolderSub");

        BonusHolderBoard1 = GameObject.Find("bonusBoard1");
        BonusHolderBoard2 = GameObject.Find("bonusBoard2");
        BonusHolderBoard3 = GameObject.Find("bonusBoard3");

        TextCharName = GameObject.Find("TextCharName");
        TextNew = GameObject.Find("TextNew");

        Background = GameObject.Find("bg");
        BlackFader = GameObject.Find("Blackfader");

        GfxSwirl = GameObject.Find("Gfx_swirl");

        nextId = 0;
        firstCharacterShown = false;

        // These are hidden only after the lookups above, because GameObject.Find cannot locate
        // inactive objects.
        UnlockHolder.SetActive(false);
        UnlockHolder2.SetActive(false);

        ButtonNext.SetActive(false);
        BonusHolderSub.SetActive(false);
        CoinHolderSub.SetActive(false);
        BonusHolderBoard1.SetActive(false);
        BonusHolderBoard2.SetActive(false);
        BonusHolderBoard3.SetActive(false);

        HeadlineText.text = IS_GOLDEN_BUNDLE ? I2.Loc.ScriptLocalization.Golden_Bundle : I2.Loc.ScriptLocalization.Starter_Bundle;

        // Animate Blackfader outog the screen...
        RCTween.FadeOut(BlackFader, 1f, 0f, "linear", 0f);
        StartCoroutine(HideFader(Settings.BLACKFADER_FADE_SPEED));

        RCTween.ScaleTo(Background, new RCTweenObject(1.2f, 1.2f, 1.2f, 0.9f, 0f, RCTween.EaseType_easeOutElastic, false));

        // Unlock holders start at zero scale; animUnlockHolder later grows them to 90.
        Vector3 scale = new Vector3(0f, 0f, 0f);
        UnlockHolder.transform.localScale = scale;
        UnlockHolder2.transform.localScale = scale;

        AnimIn(UIHeadline, 0.2f, 5f);
        AnimIn(ButtonOpen, 0.8f, 5f);
        AnimInChest(ChestHolder, 0.4f);

        TextCharName.GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Hides the fader.
    /// </summary>
    /// <param name="delay">Delay.</param>
    IEnumerator HideFader(float delay)
    {
        // Waiting...
        yield return new WaitForSeconds(delay);

        BlackFader.SetActive(false);
    }

    private void UnlockContent()
    {
        // Every bundle grants these three powerups; the golden bundle also adds 1000 coins to the
        // stored count and grants the golden monkey powerup.
        PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_CART);

        PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_MORE_COINS);

        PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_POWER_PUNCH);

        if (IS_GOLDEN_BUNDLE)
        {
            int coins = PlayerPrefs.GetInt(PlayerPrefsKeys.CoinCount);
            coins = coins + 1000;
            PlayerPrefs.SetInt(PlayerPrefsKeys.CoinCount, coins);

            PowerupManager.instance.ActivatePowerup(PowerupManager.POWERUP_GOLDEN_MONKEY);
        }

        if (IS_GOLDEN_BUNDLE)
            PlayerPrefs.SetInt(PlayerPrefsKeys.GoldenBundleOpened, 1);
        else
            PlayerPrefs.SetInt(PlayerPrefsKeys.StarterBundleOpened, 1);

        // Each of the three unlocks is attempted only while CharsLockedCount is above zero;
        // otherwise that slot stays -1.
        unlockCharacterId1 = CharacterUnlocker.instance.CharsLockedCount() > 0 ? CharacterUnlocker.instance.UnlockNewCharacter() : -1;
        unlockCharacterId2 = CharacterUnlocker.instance.CharsLockedCount() > 0 ? CharacterUnlocker.instance.UnlockNewCharacter() : -1;
        unlockCharacterId3 = CharacterUnlocker.instance.CharsLockedCount() > 0 ? CharacterUnlocker.instance.UnlockNewCharacter() : -1;

        Debug.Log("OpenBundle - CharsLockedCount: " + CharacterUnlocker.instance.CharsLockedCount());
        Debug.Log("OpenBundle - unlockCharacterId1: " + unlockCharacterId1);
        Debug.Log("OpenBundle - unlockCharacterId2: " + unlockCharacterId2);
        Debug.Log("OpenBundle - unlockCharacterId3: " + unlockCharacterId3);
    }

    // Update is called once per frame
    void Update () {
        // Spins the swirl and the character holder about Z at 60 degrees per second while they are
        // active.
        if (GfxSwirl.activeInHierarchy)
            GfxSwirl.transform.Rotate(0f, 0f, 60f * Time.deltaTime);

        if (CharHolderSub.activeInHierarchy)
            CharHolderSub.transform.Rotate(0f, 0f, 60f * Time.deltaTime);
    }

    private void AnimInChest (GameObject target, float delay)
    {
        RCTween.ScaleFrom(target, new RCTweenObject(0f, 0f, 0f, 0.9f, delay, RCTween.EaseType_easeOutElastic, true));
        // Moves in from 10 units above its current position, in step with the scale-in.
        RCTween.MoveFrom(target, new RCTweenObject(RCTween.NULL, target.transform.position.y + 10f, RCTween.NULL, 0.9f, delay, RCTween.EaseType_easeOutElastic, false));
    }

    private void showCharacter(bool goldenmonkey)
    {
        Debug.Log(">> OpenBundle - showCharacter - step: " + nextId);

        int charID = 0;

        // Steps 1 and 2 map to the first two unlocks; any other step, including 0 for the golden
        // monkey, reads the third, which is ignored when goldenmonkey is true.
        if (nextId == 1)
            charID = unlockCharacterId1;
        else if (nextId == 2)
            charID = unlockCharacterId2;
        else
            charID = unlockCharacterId3;

        // With no character for this slot, the sequence jumps to step 4 and shows the first bonus
        // board, so the next Next press (step 5) continues with the second board.
        if (! goldenmonkey && charID == -1)
        {
            // Hide this character slot since there was noon left to be unlocked...

            nextId = 4;
            showBonus(1);

            return;
        }

        // Runs before instantiating, since animUnlockHolder destroys the previously shown
        // character.
        animUnlockHolder();

        TextNew.SetActive(true);

        // The golden monkey uses GOLDEN_MONKEY_POSITION + 1 so the id - 1 indexing below lands on
        // GOLDEN_MONKEY_POSITION.
        int id = goldenmonkey ? Settings.GOLDEN_MONKEY_POSITION + 1 : charID;

        GameObject plr = chars[id - 1];
        UnlockedChar = Instantiate(plr, new Vector3(0f, 0f, 0f), Quaternion.identity);

        UnlockedChar.transform.SetParent(CharHolderSub.transform);
        UnlockedChar.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        UnlockedChar.transform.localPosition = new Vector3(0f, 0f, 0f);
        UnlockedChar.transform.localScale = new Vector3(1f, 1f, 1f);

        // Resets the spin from Update so each character starts from the same orientation.
        CharHolderSub.transform.localEulerAngles = new Vector3(270f, 150f, 0f);
        GfxSwirl.transform.localScale = new Vector3(1f, 1f, 1f);

        TextCharName.GetComponent<Text>().text = CharacterInfo.CharNames[id - 1];

        firstCharacterShown = true;
    }

    private void showBonus(int id)
    {
        BonusHolderBoard1.SetActive(false);
        BonusHolderBoard2.SetActive(false);
        BonusHolderBoard3.SetActive(false);

        TextNew.SetActive(false);


        // Ids 1 and 2 pick their own boards; any other value shows board 3.
        if (id == 1)
            BonusHolderBoard1.SetActive(true);
        else if (id == 2)
            BonusHolderBoard2.SetActive(true);
        else
            BonusHolderBoard3.SetActive(true);

        animUnlockHolder();
        // Set after animUnlockHolder, which deactivates BonusHolderSub.
        BonusHolderSub.SetActive(true);
        GfxSwirl.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);

        RCTween.RotateBy(BonusHolderSub, new RCTweenObject(RCTween.NULL, 5f, RCTween.NULL, 1f, 0f, RCTween.EaseType_easeInOutQuad, true));
        TextCharName.GetComponent<Text>().text = string.Empty;
    }

    private void showCoins()
    {
        CoinHolderSub.SetActive(true);
        animUnlockHolder();
    }

    private void animUnlockHolder()
    {
        // The first reveal's holder tweens wait 1.35 s instead of 0.35 s.
        float delay = firstCharacterShown ? 0 : 1;

        if (firstCharacterShown)
            SoundManager.instance.PlaySoundWithDelay(SoundManager.SND_UnlockBundleContent, 0.3f);

        UnlockHolder.SetActive(true);
        UnlockHolder2.SetActive(true);
        BonusHolderSub.SetActive(false);

        // Holders restart 1200 units below and tween up to 0 while growing to scale 90.
        UnlockHolder.transform.localPosition = new Vector3(0f, -1200f, 0f);
        UnlockHolder2.transform.localPosition = new Vector3(0f, -1200f, 0f);

        RCTween.ScaleTo(Background, new RCTweenObject(1.6f, 1.6f, 1.6f, 1.4f, 0.4f, RCTween.EaseType_easeOutElastic, false));


        RCTween.MoveTo(UnlockHolder, new RCTweenObject(RCTween.NULL, 0f, RCTween.NULL, 1f, 0.35f + delay, RCTween.EaseType_easeOutBack, true));
        RCTween.ScaleTo(UnlockHolder, new RCTweenObject(90f, 90f, 90f, 0.9f, 0.35f + delay, RCTween.EaseType_easeOutElastic, false));
        RCTween.MoveTo(UnlockHolder2, new RCTweenObject(RCTween.NULL, 0f, RCTween.NULL, 1f, 0.35f + delay, RCTween.EaseType_easeOutBack, true));
        RCTween.ScaleTo(UnlockHolder2, new RCTweenObject(90f, 90f, 90f, 0.9f, 0.35f + delay, RCTween.EaseType_easeOutElastic, false));

        // Removes the previous character so only one is shown; bonus and coin reveals also clear
        // it.
        if (UnlockedChar)
            Destroy(UnlockedChar);
    }

    private void hideUnlockHolder()
    {
        RCTweenObject tw = new RCTweenObject(0f, 0f, 0f, 0.6f, 0f, RCTween.EaseType_easeInOutBack, false);
        // onNext2 runs only when this shrink ends, so the next item appears after the 0.6 s hide.
        tw.oncomplete = onNext2;
        tw.oncompletetarget = gameObject;

        RCTween.ScaleTo(Background, new RCTweenObject(1.2f, 1.2f, 1.2f, 1f, 0f, RCTween.EaseType_easeOutElastic, false));

        RCTween.ScaleTo(UnlockHolder, tw);
        RCTween.ScaleTo(UnlockHolder2, new RCTweenObject(0f, 0f, 0f, 0.6f, 0f, RCTween.EaseType_easeInOutBack, false));

        TextCharName.GetComponent<Text>().text = string.Empty;
        TextNew.SetActive(false);
    }

    private void moveChest()
    {
        RCTween.ScaleTo(ChestHolder, new RCTweenObject(1.4f, 1.4f, 1.4f, 1.4f, 0f, RCTween.EaseType_easeOutElastic, false));
        // The chest grows to 1.4 and, after 0.6 s, drops by 60 units.
        RCTween.MoveBy(ChestHolder, new RCTweenObject(RCTween.NULL, -60f, RCTween.NULL, 1f, 0.6f, RCTween.EaseType_easeInBack, true));
    }

    public void onOpen()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);

        RCTween.MoveTo(UIHeadline, new RCTweenObject(RCTween.NULL, 1200f, RCTween.NULL, 0.3f, 0f, RCTween.EaseType_easeInBack, true));

        ButtonOpen.SetActive(false);

        // Grants and saves the contents before the first reveal reads the unlocked ids.
        UnlockContent();

        Chest.GetComponent<Animator> ().Play("ChestAnimation");

        moveChest();

        // The starter bundle has no golden-monkey step, so it begins at step 1, the first
        // character.
        if (IS_GOLDEN_BUNDLE == false)
        {
            nextId = nextId + 1;
        }

        showCharacter(IS_GOLDEN_BUNDLE);

        ButtonNext.SetActive(true);

        AnimIn(ButtonNext, 2f, 5f);
    }

    public void onNext()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);

        nextId = nextId + 1;
        ButtonNext.SetActive(false);

        // Golden bundle: steps 1–7 reveal and 8 closes; starter bundle: steps 2–6 reveal and 7
        // closes.
        if ((IS_GOLDEN_BUNDLE && nextId < 8) || (! IS_GOLDEN_BUNDLE && nextId < 7))
        {
            hideUnlockHolder();
        }
        else
        {
            close();
        }
    }

    private void onNext2()
    {
        // Maps the step to an item: 1–3 are characters, 7 is coins, and 4–6 are bonus boards 1–3
        // (step minus 3).
        if (nextId <= 3)
        {
            // Character
            showCharacter(false);
        }
        else if (nextId == 7)
        {
            // Coins
            showCoins();
        }
        else
        {
            // Bonus
            showBonus(nextId - 3);
        }

        ButtonNext.SetActive(true);
        AnimIn(ButtonNext, 1f, 5f);
    }

    private void close()
    {
        ButtonNext.SetActive(false);

        BlackFader.SetActive(true);
        // Fades the black fader back in while the background grows to 2; that tween's completion
        // loads the character selection scene.
        RCTween.FadeIn(BlackFader, 0.7f, 0f, "linear", 1f);

        RCTweenObject tw = new RCTweenObject(2f, 2f, 2f, 0.7f, 0f, RCTween.EaseType_easeInBack, false);
        tw.oncomplete = goBackToCharacterSelection;
        tw.oncompletetarget = gameObject;

        RCTween.ScaleTo(Background, tw);

        TextCharName.GetComponent<Text>().text = string.Empty;
    }

    private void goBackToCharacterSelection()
    {
        SceneManager.LoadScene("CharacterSelection");
    }
}

/*
 * Drives the in-game powerup display. On Start it finds four powerup panels, two buttons and three
 * countdown labels by scene name, stacks only the active powerups vertically and slides them in
 * from the left one after another. Update then refreshes the three countdown labels from
 * PowerupManager every frame. moveOut slides every panel off to the left and swaps the characters
 * button for the pause button, and roundOver and continueRound toggle the pause button after that.
 * The movedIn flag keeps moveOut from acting before MoveIn or more than once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPowerups : MonoBehaviour
{
    private GameObject powerup0;
    private GameObject powerup1;
    private GameObject powerup2;
    private GameObject powerup3;
    private GameObject ButtonChars;
    private GameObject ButtonPause;
    private Text moreCoinsText;
    private Text powerPunchText;
    private Text cartText;

    private bool movedOut;
    /// <summary>
    /// Set by MoveIn and cleared by moveOut; while it is false, moveOut does nothing, so a second
    /// call does not restart the exit tweens.
    /// </summary>
    private bool movedIn;

    void Start()
    {
        // GameObject.Find returns only active objects, so all four panels must be active when
        // Start runs; MoveIn deactivates the inactive ones afterwards.
        powerup0 = GameObject.Find("Powerup0");
        powerup1 = GameObject.Find("Powerup1");
        powerup2 = GameObject.Find("Powerup2");
        powerup3 = GameObject.Find("Powerup3");

        ButtonChars = GameObject.Find("Button_Chars1");
        ButtonPause = GameObject.Find("Button_Pause");

        // Labels are found by path under their panels; Powerup0 gets no countdown label here.
        moreCoinsText = GameObject.Find("Powerup1/TextDuration").GetComponent<Text>();
		powerPunchText = GameObject.Find("Powerup2/TextDuration").GetComponent<Text>();
		cartText = GameObject.Find("Powerup3/TextDuration").GetComponent<Text>();

        // The characters button shows only when the stored flag equals 1; a missing key reads as 0
        // and hides it.
        ButtonChars.SetActive(PlayerPrefs.GetInt(PlayerPrefsKeys.TutorialMastered) == 1);
        ButtonPause.SetActive(false);

        MoveIn();
    }

    void Update()
    {
        // Labels refresh every frame whether or not their powerup is active; an inactive panel's
        // label is hidden together with its panel.
        moreCoinsText.text = formatTime(PowerupManager.instance.GetRemainingSeconds(PowerupManager.POWERUP_MORE_COINS));
        powerPunchText.text = formatTime(PowerupManager.instance.GetRemainingSeconds(PowerupManager.POWERUP_POWER_PUNCH));
        cartText.text = formatTime(PowerupManager.instance.GetRemainingSeconds(PowerupManager.POWERUP_CART));
    }

    private void MoveIn()
    {
        movedIn = true;

        // Get Actice
        bool goldenMonkeyActive = PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_GOLDEN_MONKEY);
		bool moreCoinsActive = PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_MORE_COINS);
		bool powerPunchActive = PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_POWER_PUNCH);
		bool cartActive = PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_CART);

        // The order of insertion sets the top-to-bottom order: Powerup0, Powerup1, Powerup2,
        // Powerup3, skipping any inactive ones.
        List<GameObject> activePowerups = new List<GameObject>();
        if (goldenMonkeyActive)
        {
            activePowerups.Add(powerup0);
        }
		if (moreCoinsActive)
        {
            activePowerups.Add(powerup1);
            moreCoinsText.text = formatTime(PowerupManager.instance.GetRemainingSeconds(PowerupManager.POWERUP_MORE_COINS));
        }
		if (powerPunchActive)
		{
			activePowerups.Add(powerup2);
			powerPunchText.text = formatTime(PowerupManager.instance.GetRemainingSeconds(PowerupManager.POWERUP_POWER_PUNCH));
		}
		if (cartActive)
		{
            activePowerups.Add(powerup3);
			cartText.text = formatTime(PowerupManager.instance.GetRemainingSeconds(PowerupManager.POWERUP_CART));
		}

        GameObject powerupTemp0;
        GameObject powerupTemp1;
        GameObject powerupTemp2;
        GameObject powerupTemp3;
        // Each lower panel starts 0.2 s after the one above it, so with four panels the last one
        // starts at 0.6 s.
        float animationDelay = 0;
        // The Y slots depend on the count so the stack stays roughly centred: four use 300, 122,
        // -57 and -231; three use 204, 25 and -149; two use 122 and -57; one uses 25. For example,
        // with only more coins and cart active, more coins sits at 122 and cart at -57. With zero
        // active, no branch runs and no tween starts.
        if (activePowerups.Count == 4)
        {
            powerupTemp0 = activePowerups[0];
            powerupTemp1 = activePowerups[1];
            powerupTemp2 = activePowerups[2];
            powerupTemp3 = activePowerups[3];

            powerupTemp0.transform.localPosition = new Vector3(-850, 300, 0);
            powerupTemp1.transform.localPosition = new Vector3(-850, 122, 0);
            powerupTemp2.transform.localPosition = new Vector3(-850, -57, 0);
            powerupTemp3.transform.localPosition = new Vector3(-850, -231, 0);

            // Animates from x -1200 toward the x of -850 set just above over 0.3 s, with
            // easeOutBack overshooting slightly before settling.
            RCTween.MoveFrom(powerupTemp0, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay, RCTween.EaseType_easeOutBack, true));
            RCTween.MoveFrom(powerupTemp1, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay + .2f, RCTween.EaseType_easeOutBack, true));
            RCTween.MoveFrom(powerupTemp2, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay + .4f, RCTween.EaseType_easeOutBack, true));
            RCTween.MoveFrom(powerupTemp3, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay + .6f, RCTween.EaseType_easeOutBack, true));
        }
        else if (activePowerups.Count == 3)
        {
            powerupTemp0 = activePowerups[0];
            powerupTemp1 = activePowerups[1];
            powerupTemp2 = activePowerups[2];

            powerupTemp0.transform.localPosition = new Vector3(-850, 204, 0);
            powerupTemp1.transform.localPosition = new Vector3(-850, 25, 0);
            powerupTemp2.transform.localPosition = new Vector3(-850, -149, 0);

            RCTween.MoveFrom(powerupTemp0, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay, RCTween.EaseType_easeOutBack, true));
            RCTween.MoveFrom(powerupTemp1, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay + .2f, RCTween.EaseType_easeOutBack, true));
            RCTween.MoveFrom(powerupTemp2, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay + .4f, RCTween.EaseType_easeOutBack, true));
        }
        else if (activePowerups.Count == 2)
        {
			powerupTemp0 = activePowerups[0];
			powerupTemp1 = activePowerups[1];

			powerupTemp0.transform.localPosition = new Vector3(-850, 122, 0);
			powerupTemp1.transform.localPosition = new Vector3(-850, -57, 0);

			RCTween.MoveFrom(powerupTemp0, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay, RCTween.EaseType_easeOutBack, true));
            RCTween.MoveFrom(powerupTemp1, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay + .2f, RCTween.EaseType_easeOutBack, true));
        }
        else if (activePowerups.Count == 1)
        {
            powerupTemp0 = activePowerups[0];

			powerupTemp0.transform.localPosition = new Vector3(-850, 25, 0);

            RCTween.MoveFrom(powerupTemp0, new RCTweenObject(-1200f, RCTween.NULL, RCTween.NULL, .3f, animationDelay, RCTween.EaseType_easeOutBack, true));
        }

        // Set Activation
        powerup0.SetActive(goldenMonkeyActive);
        // Visibility is set after positioning, so an inactive panel keeps its old position and
        // stays hidden.
        powerup1.SetActive(moreCoinsActive);
        powerup2.SetActive(powerPunchActive);
        powerup3.SetActive(cartActive);
    }

    public void moveOut()
    {
        // Stops any slide-in that is still running so it cannot fight the exit tween, then moves
        // all four panels, inactive ones included, to x -1200 in 0.2 s.
        if (movedIn)
        {
            // stop any running tweens
            RCTween.Stop(powerup0);
            RCTween.Stop(powerup1);
            RCTween.Stop(powerup2);
            RCTween.Stop(powerup3);

            // start new tweens
            RCTween.MoveTo(powerup0, new RCTweenObject(-1200, RCTween.NULL, RCTween.NULL, .2f, 0, RCTween.EaseType_easeInQuad, true));
            RCTween.MoveTo(powerup1, new RCTweenObject(-1200, RCTween.NULL, RCTween.NULL, .2f, 0, RCTween.EaseType_easeInQuad, true));
            RCTween.MoveTo(powerup2, new RCTweenObject(-1200, RCTween.NULL, RCTween.NULL, .2f, 0, RCTween.EaseType_easeInQuad, true));
            RCTween.MoveTo(powerup3, new RCTweenObject(-1200, RCTween.NULL, RCTween.NULL, .2f, 0, RCTween.EaseType_easeInQuad, true));
            // Once the round is under way, the characters button stays hidden and pause becomes
            // available; afterwards only roundOver and continueRound change the pause button.
            ButtonChars.SetActive(false);
            ButtonPause.SetActive(true);

            movedIn = false;
            movedOut = true;
        }
    }

    public void roundOver()
    {
        ButtonPause.SetActive(false);
    }

    public void continueRound()
    {
        ButtonPause.SetActive(true);
    }

    /// <summary>
    /// Returns the bare count for 60 seconds or less, otherwise hours:minutes with the minutes
    /// rounded up; for example, 45 gives "45" and 125 gives "0:03".
    /// </summary>
    private string formatTime(int seconds)
    {
        int rawSeconds = seconds;

        // Adding a minute before the division rounds partial minutes up: 61 becomes 121, which
        // shows "0:02", and 3599 becomes 3659, which carries over to "1:00".
        seconds += 60;
        // The division here is integer division, so Mathf.Floor only converts an already truncated
        // int.
        string hourOutput = Mathf.Floor(seconds / 3600).ToString();
		string minutesOutput = Mathf.Floor((seconds / 60) % 60).ToString("00");
		string secondsOutput = Mathf.Floor(rawSeconds % 60).ToString("00");

        string formattedString = string.Empty;
        // Exactly 60 still prints "60"; 61 is the first value shown as hours:minutes.
        if(rawSeconds <= 60)
        {
            formattedString = rawSeconds.ToString();
        }
        else
        {
			formattedString = hourOutput + ":" + minutesOutput;
        }
        return formattedString;
    }
}

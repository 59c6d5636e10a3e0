/*
 * Controls the in-game score label, the top score, the bonus indicators and the fade-out to
 * character selection. Init must run first, because it finds the scene objects and sets the font
 * size that Update steps 5 points per frame toward a target. setScore raises that target on each
 * nonzero multiple of 100, so the label grows while the score stays there and shrinks back on the
 * next score change. Leaving for character selection fades a foreground logo to opaque and loads
 * the new scene from the tween's completion callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIScore : MonoBehaviour {

    private GameObject lastScoreText;
    private GameObject topScoreText;
    private GameObject bonusScoreText;
    private GameObject punshBonus;

    private GameObject Forground_UILogo;

    /// <summary>
    /// currentFontSize chases targetFontSize one step per frame in Update.
    /// </summary>
    private int baseFontSize = 121;
    private int targetFontSize;
    private int currentFontSize;

    private string targetScene;

    public bool isFadingOut;

    //------------------------------------------
    void Start () {
        
    }

    //------------------------------------------
    void Update() {
        // With steps of 5, going from 121 to 161 takes 8 frames; because the gap of 40 is a
        // multiple of 5, the size lands exactly on the target and stops.
        if(currentFontSize < targetFontSize)
        {
            currentFontSize += 5;
        }

        if (currentFontSize > targetFontSize)
        {
            currentFontSize -= 5;
        }

        // lastScoreText is only assigned in Init, so Init must run before the first Update.
        lastScoreText.GetComponent<Text>().fontSize = currentFontSize;
    }

    //------------------------------------------
    public void Init(bool isBonusLevel)
    {
        targetFontSize = baseFontSize;
        currentFontSize = targetFontSize;

        lastScoreText = GameObject.Find("Text_Score_Last");
        topScoreText = GameObject.Find("Text_Score_Top");
        bonusScoreText = GameObject.Find("Text_Score_Bonus");

        punshBonus = GameObject.Find("PunshBonus");

        Forground_UILogo = GameObject.Find("Forground_UILogo");

        lastScoreText.GetComponent<Text>().text = string.Empty;
        topScoreText.GetComponent<Text>().text = string.Empty;

        // On bonus levels, the bonus label replaces the normal score label, but Update still
        // writes the hidden label's font size.
        lastScoreText.SetActive(!isBonusLevel);
        bonusScoreText.SetActive(isBonusLevel);

        punshBonus.SetActive(false);
    }

    //------------------------------------------
    public void SetPunshBonus(bool hasPunshBonus)
    {
        punshBonus.SetActive(hasPunshBonus);
    }

    //------------------------------------------
    public void setScore(int score)
    {
        targetFontSize = baseFontSize;
        // Example: a score of 200 targets 161 points, while 0 and 250 keep 121.
        if (score % 100 == 0 && score != 0)
        {
            targetFontSize = 111 + 50;
        }
        lastScoreText.GetComponent<Text>().text = string.Empty + score;

        // also store the "top score" if it is higher
        if (score > PlayerPrefs.GetInt(PlayerPrefsKeys.TopScore)) {
            // PlayerPrefs.GetInt reads a missing key as 0, so any first positive score is stored
            // as the top score.
            PlayerPrefs.SetInt(PlayerPrefsKeys.TopScore, score);
        }
    }

    //------------------------------------------
    public int GetScore()
    {
        // setScore must have run since Init, because Init leaves the text empty and int.Parse
        // rejects an empty string.
        int score = int.Parse(lastScoreText.GetComponent<Text>().text);

        return score;
    }

    //------------------------------------------
    public void ResetFontSize()
    {
        // Snaps straight to the base size instead of stepping, which cuts off any
        // enlarge-and-shrink in progress.
        targetFontSize = baseFontSize;
        currentFontSize = baseFontSize;
        lastScoreText.GetComponent<Text>().fontSize = currentFontSize;
    }

    //------------------------------------------
    public void onChangeCharacterFromGame()
    {
        SoundManager.instance.PlaySound(SoundManager.SND_Button1);
        SoundManager.instance.StopSound(SoundManager.SND_Loop1);
        SoundManager.instance.LoopSound(SoundManager.SND_Loop2);

        ShowFader();
        // LoadSceneAfterFade reads targetScene from the fade's completion callback, so the value
        // must be set before that callback fires.
        targetScene = "CharacterSelection";
    }

    //------------------------------------------
    private void ShowFader()
    {
        // This public flag is set here and never cleared in this class, since a scene load
        // follows.
        isFadingOut = true;
        Forground_UILogo.SetActive(true);

        // Only alpha changes, linearly, over Settings.BLACKFADER_FADE_SPEED with no delay, and it
        // reaches 1 before the completion callback loads the scene.
        RCTweenObject tweenObj = new RCTweenObject(RCTween.NULL, RCTween.NULL, RCTween.NULL, Settings.BLACKFADER_FADE_SPEED, 0, "linear", true);

        tweenObj.alpha = 1;
        tweenObj.oncomplete = LoadSceneAfterFade;
        tweenObj.oncompletetarget = this.gameObject;

        RCTween.FadeTo(Forground_UILogo, tweenObj);
    }

    //------------------------------------------
    private void LoadSceneAfterFade()
    {
        Debug.Log("LoadSceneAfterFade - targetScene: " + targetScene);

        SceneManager.LoadScene(targetScene);   
    }
}

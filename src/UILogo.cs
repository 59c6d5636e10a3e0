/*
 * Runs the logo intro over the lane, with the static LOGO_SHOWN flag splitting the first showing
 * from later ones. The first time, the background is tinted by lane type, the start overlay fades
 * out and the full logo plays until AnimOut fades it away and sets the flag; later, the background
 * is hidden and only the other overlay fades. HideForeground enables lane input once the fade is
 * over, and lane.LogoGone is called from HideBackground on the first run or from HideForeground
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UILogo : MonoBehaviour {

    /// <summary>
    /// Static, so it keeps its value when the scene is loaded again.
    /// </summary>
    public static bool LOGO_SHOWN = false;

    GameObject logo;
    GameObject logoGfx;

    GameObject Background_UILogo;
    GameObject Forground_UILogo;
    GameObject Forground_UILogo_Start;

    public Color[] bgColors;
    public Lane lane;

	// Use this for initialization
	void Awake () {
        Forground_UILogo = GameObject.Find("Forground_UILogo");
        Forground_UILogo_Start = GameObject.Find("Forground_UILogo_Start");
        Forground_UILogo.SetActive(true);
        Forground_UILogo_Start.SetActive(true);
    }

    // Use this for initialization
    void Start () {
        logo = GameObject.Find("Logo");
        logoGfx = GameObject.Find("LogoGfx");

        Background_UILogo = GameObject.Find("Background_UILogo");

        if (!LOGO_SHOWN)
        {
            int laneType = lane.GetLaneType();
            // Lane types are used 1-based here: type 1 picks bgColors[0].
            Background_UILogo.GetComponent<Image>().color = bgColors[laneType - 1];
        }
        else
        {
            // Logo has shown already
            Background_UILogo.SetActive(false);
        }

        AnimIn();
    }

    void AnimIn()
    {
        if (! LOGO_SHOWN)
        {
            Forground_UILogo.SetActive(false);

            RCTween.FadeOut(Forground_UILogo_Start, Settings.BLACKFADER_FADE_SPEED, 0.4f, "linear", 0f);
            // Waits for the fade's length plus its 0.4 s delay before hiding both overlays.
            StartCoroutine(HideForeground(Settings.BLACKFADER_FADE_SPEED + 0.4f));
        }
        else
        {
            Forground_UILogo_Start.SetActive(false);
            RCTween.FadeOut(Forground_UILogo, Settings.BLACKFADER_FADE_SPEED, 0.2f, "linear", 0f);
            StartCoroutine(HideForeground(Settings.BLACKFADER_FADE_SPEED + 0.2f));
        }

        logo.GetComponent<Animator> ().Play("LogoAnim");
        // The logo graphic is shown only on the first run.
        logoGfx.SetActive(! LOGO_SHOWN);
    }

    public void AnimOut()
    {
        // Only the first call acts; the flag set here makes later calls do nothing.
        if (!LOGO_SHOWN)
        {
            logo.GetComponent<Animator> ().Play("LogoAnimOut");

            RCTween.FadeOut(Background_UILogo, Settings.BLACKFADER_FADE_SPEED, 0f, "linear", 0f);

            LOGO_SHOWN = true;

            StartCoroutine(HideBackground(Settings.BLACKFADER_FADE_SPEED));
        }
    }

    IEnumerator HideBackground(float delay)
    {
        // Waiting...
        yield return new WaitForSeconds(delay);

        Background_UILogo.SetActive(false);
        logo.SetActive (false);

        lane.LogoGone ();
    }

    IEnumerator HideForeground(float delay)
    {
        // Waiting...
        yield return new WaitForSeconds(delay);

        Forground_UILogo.SetActive(false);
        Forground_UILogo_Start.SetActive(false);

        lane.ActivateInput ();

        if (LOGO_SHOWN)
        {
            lane.LogoGone ();
        }
    }
}

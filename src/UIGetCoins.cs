/*
 * Shows a coin-reward overlay: show enables the overlay and its coin camera, runs a timed series
 * of scale and fade tweens and spawns one animated coin per coin awarded, while Update counts the
 * "+N" label up to the total. The last tween on the text calls remove when it ends, so the overlay
 * closes itself. Start must run before show, hide or Update, since they use the objects it looks
 * up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIGetCoins : MonoBehaviour
{
    public GameObject coinAnimatedPrefab;

    private GameObject CoinLarge;
    private GameObject GetCoinText;
    private GameObject GetCoinsBg;
    private GameObject CoinCamera;

    private int tempCoins;
    private int targetCoins;

    /// <summary>
    /// GameObject.Find only returns active objects, so these four must be active when Start runs.
    /// </summary>
    void Start() {
        CoinLarge = GameObject.Find("CoinLarge");
        GetCoinText = GameObject.Find("GetCoinText");
        GetCoinsBg = GameObject.Find("GetCoinsBg");
        CoinCamera = GameObject.Find("CoinCamera"); 
    }

    public void hide() {
        gameObject.SetActive(false);
        CoinCamera.SetActive(false);
    }

    public void show(int coins) {
        CoinCamera.SetActive(true);
        gameObject.SetActive(true);

        // Resetting the counter here makes Update count from zero on every show.
        tempCoins = 0;
        targetCoins = coins;

        CoinLarge.transform.localScale  = new Vector3(1f, 1f, 1f);
        GetCoinText.transform.localScale = new Vector3(1f, 1f, 1f);

        RCTween.ScaleFrom(CoinLarge, new RCTweenObject(2f, 2f, 2f, 0.8f, 0f, RCTween.EaseType_easeOutElastic, true));
        RCTween.ScaleFrom(GetCoinText, new RCTweenObject(0f, 0f, 0f, 0.4f, 0.4f, RCTween.EaseType_easeOutBack, true));

        RCTween.FadeIn(GetCoinsBg, 0.7f, 0f, RCTween.EaseType_easeOutQuad, 0.5f);

        RCTweenObject coinText = new RCTweenObject(0f, 0f, 0f, 0.2f, 2.2f, RCTween.EaseType_easeInBack, true);
        // remove fires when this final shrink ends (0.2 s tween after a 2.2 s delay).
        coinText.oncomplete = remove;
        coinText.oncompletetarget = gameObject;

        RCTween.ScaleTo(CoinLarge, new RCTweenObject(0f, 0f, 0f, 0.4f, 2f, RCTween.EaseType_easeInBack, true));
        RCTween.ScaleTo(GetCoinText, coinText);
        RCTween.FadeOut(GetCoinsBg, 0.4f, 2f, RCTween.EaseType_easeInQuad, 0f);

        for (int i=0; i<coins; i++){
            GameObject instance = Instantiate(coinAnimatedPrefab);
            // Passing false keeps the prefab's local layout; as first sibling it is drawn behind
            // the later siblings.
            instance.transform.SetParent(CoinLarge.transform.parent, false);
            instance.transform.SetAsFirstSibling ();
        }
    }

    void remove() {
        gameObject.SetActive(false);
        CoinCamera.SetActive(false);
    }

    void Update() {
        if (tempCoins < targetCoins)
        {
            // The step is a twentieth of the target, at least 1: for 45 coins the step is 2,
            // giving 2, 4 … 44, then 46, which is clamped to 45.
            tempCoins += Mathf.Max(1, Mathf.FloorToInt(targetCoins / 20));

            if (tempCoins >= targetCoins)
            {
                tempCoins = targetCoins;

                // Do some bump
                RCTween.ScaleTo(GetCoinText, new RCTweenObject(1.4f, 1.4f, 1.4f, 0.1f, 0f, RCTween.EaseType_easeOutQuad, true));
                RCTween.ScaleTo(GetCoinText, new RCTweenObject(1f, 1f, 1f, 0.5f, 0.1f, RCTween.EaseType_easeOutElastic, true));
            }

			GetCoinText.GetComponent<Text>().text = "+" + tempCoins;
        }
    }
}

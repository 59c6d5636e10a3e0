/*
 * Pops its content in with an elastic scale from half size, re-enabling this object as the tween
 * starts; closing only deactivates it, and the buy handler does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIGoldenMonkey : MonoBehaviour {

    public GameObject content;
    // Use this for initialization
    void Start ()
    {
        RCTweenObject tw = new RCTweenObject(0.5f, 0.5f, 0.5f, 0.5f, 0f, RCTween.EaseType_easeOutElastic, true);
        tw.onstart = onStart;
        tw.onstarttarget = gameObject;
        RCTween.ScaleFrom(content, tw);
    }

    void onStart()
    {
        gameObject.SetActive(true);
    }

    public void On_buy()
    {

    }

    public void On_close()
    {
        gameObject.SetActive(false);
    }

}

/*
 * A popup whose content scales in when it starts, with its start callback re-activating the
 * object, and which hides itself when either answer handler runs.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPopupReminder : MonoBehaviour {

	public GameObject content = null;

    //------------------------------------------
	void Start () {
        // Scales content from 0.5 on each axis over 0.5 seconds with no delay, in the argument
        // order the other tweens here use.
        RCTweenObject tweenObj = new RCTweenObject(.5f, .5f, .5f, .5f, 0f, RCTween.EaseType_easeOutElastic, true);
        tweenObj.onstart = onStart;
        tweenObj.onstarttarget = this.gameObject;
        RCTween.ScaleFrom (content, tweenObj);
	}

    //------------------------------------------
    void onStart()
    {
        gameObject.SetActive(true);
    }

    //------------------------------------------
    public void On_yes()
    {

        gameObject.SetActive(false);
    }

    //------------------------------------------
    public void On_no()
    {
        gameObject.SetActive(false);
    }
}

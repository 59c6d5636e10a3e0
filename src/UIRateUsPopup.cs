/*
 * Handles the rate-us button by logging an analytics event, opening the platform store URL, then
 * hiding the attached UIBasicPopup.
 */
using UnityEngine;

public class UIRateUsPopup : MonoBehaviour
{
    //------------------------------------------
    public UIRateUsPopup()
    {
    }

    //------------------------------------------
    public void RateUsPressed()
    {
        MGF.analytics.TrackEvent("Rate Us Button Pressed");

        Application.OpenURL(MGF.platformString.GetString("storeURL"));
        GetComponent<UIBasicPopup>().Hide();
    }
}

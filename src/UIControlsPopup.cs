/*
 * Handles the two choices of a control-scheme popup: each one plays a click, hides the popup and
 * saves button controls as 1 or touch as 0.
 */
using UnityEngine;

public class UIControlsPopup : MonoBehaviour 
{
	public void ChooseControlsButtons()
	{
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		
		GetComponent<UIBasicPopup>().Hide();
		
		PlayerPrefs.SetInt(PlayerPrefsKeys.UseButtonControls, 1);
	}
	
	public void ChooseControlsTouch()
	{
		SoundManager.instance.PlaySound(SoundManager.SND_Button1);
		
		GetComponent<UIBasicPopup>().Hide();
		
		PlayerPrefs.SetInt(PlayerPrefsKeys.UseButtonControls, 0);
	}
}

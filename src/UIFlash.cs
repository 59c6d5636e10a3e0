/*
 * Plays the screenshot sound, snaps this object to full opacity, then fades it out.
 */
using UnityEngine;

public class UIFlash : MonoBehaviour 
{
	public void DoFlash()
	{
		SoundManager.instance.PlaySound(SoundManager.SND_Screenshot);
	
		RCTween.FadeIn(gameObject, 0, 0, "linear", 1f);
		RCTween.FadeOut(gameObject, 0.3f, 0.05f, "linear", 0f);
	}
}

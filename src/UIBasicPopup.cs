using UnityEngine;

public class UIBasicPopup : UIAnims
{
	public void Show()
	{
		gameObject.SetActive(true);
		AnimIn(gameObject, 0f, Settings.POPUP_ANIM_TIME);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}

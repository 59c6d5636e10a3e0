using UnityEngine;

/// <summary>
/// A character on the shop's carousel: zoomed in while in focus.
/// </summary>
public class UICharHolder : MonoBehaviour
{
	public int charID;

	public void ZoomIn(bool instant)
	{
		ScaleTo(Settings.SHOP_CHAR_FOCUS_SCALE, instant);
		GameObject.Find("Shop").GetComponent<UIShop>().CheckPlayBuyButton(charID, SpecialItem());
	}

	public void ZoomOut(bool instant)
	{
		ScaleTo(1f, instant);
	}

	public void Select()
	{
		PlayerPrefs.SetInt(PlayerPrefsKeys.SelectedPlayerID, charID);
	}

	public void ShowUnlockAnimation()
	{
		RCTween.ScaleFrom(gameObject, new RCTweenObject(0f, 0f, 0f, Settings.SHOP_CHAR_ZOOM_TIME, 0f, RCTween.EaseType_easeOutElastic, false));
		GameObject.Find("Shop").GetComponent<UIShop>().CheckPlayBuyButton(charID, SpecialItem());
	}

	public void PrepareForScreenshot()
	{
		ScaleTo(Settings.SHOP_CHAR_FOCUS_SCALE, true);
	}

	/// <summary>
	/// This character's shop item when it is special (its Info button opens a popup), else null.
	/// </summary>
	private UIShopItem SpecialItem()
	{
		UIShopItem shopItem = GetComponent<UIShopItem>();
		return shopItem != null && shopItem.isSpecialItem ? shopItem : null;
	}

	private void ScaleTo(float scale, bool instant)
	{
		RCTween.Stop(gameObject);
		if (instant)
			transform.localScale = new Vector3(scale, scale, scale);
		else
			RCTween.ScaleTo(gameObject, new RCTweenObject(scale, scale, scale, Settings.SHOP_CHAR_ZOOM_TIME, 0f, RCTween.EaseType_easeOutBack, false));
	}
}

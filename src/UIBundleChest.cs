using UnityEngine;

/// <summary>
/// The chest shown for a bundle in the shop; it opens while the bundle is in focus.
/// </summary>
public class UIBundleChest : MonoBehaviour
{
	public Animator chest;

	public void Open()
	{
		chest.Play("ChestAnimation");
		GameObject.Find("Shop").GetComponent<UIShop>().CheckPlayBuyButton(-1, GetComponent<UIShopItem>());
	}

	public void Close()
	{
		chest.Play("CloseAnimation");
	}

	// A bundle is bought, never played, so there is nothing to select.
	public void Select()
	{
	}
}

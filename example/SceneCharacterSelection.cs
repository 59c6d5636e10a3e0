// Scene "CharacterSelection": the character shop. Its content holds the random pick 0, characters 1 to 59 and
// the starter and golden bundles, a slot apart, so that UIShop's centring puts the item in focus at x = 0.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MobileGameFramework.Achievements;
using MobileGameFramework.Purchase;

namespace Example
{
	public static partial class Scenes
	{
		public static void CharacterSelection()
		{
			Services(GameAchievements());
			GameSounds();

			Transform canvas = new GameObject("Canvas").transform;
			GameNode("bg_center", canvas);
			GameNode("bg_center_screenshot", canvas);
			GameNode("Logo", canvas);
			foreach (string name in new[] { "ButtonPlay", "ButtonFacebook", "ButtonTwitter", "ButtonInfo", "ButtonShare", "ButtonBack" })
				GameButton(name, canvas);
			GameButton("ButtonBuy", canvas);
			GameText("Text", canvas.Find("ButtonBuy"));
			GameText("Text_Char_Count_Current", canvas);
			GameText("Text_Char_Count_Max", canvas);
			GameText("TextCharName", canvas);
			GameText("TextCharNameScreenshot", canvas);
			ShopPopup("Popup_GoldenMonkey", "ButtonBuyGM", canvas);
			ShopPopup("Popup_Bundle1", "ButtonBuyBundle1", canvas);
			ShopPopup("Popup_Bundle2", "ButtonBuyBundle2", canvas);
			ShopPopup("Popup_BonusCharacters", null, canvas);
			GameNode("LoaderHolderShop", canvas).AddComponent<UILoader>();
			GameNode("Blackfader", canvas).AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
			new GameObject("ScreenshotCamera").AddComponent<Camera>();

			// The carousel: slot k (1-based) at 100 * (k - 1) - 3090, a world unit a twentieth of a slot's width
			Transform carousel = new GameObject("Carousel").transform;
			carousel.localScale = new Vector3(0.05f, 0.05f, 0.05f);
			GameObject content = GameNode("Content", carousel);
			List<GameObject> items = new List<GameObject>();
			for (int id = 0; id <= Settings.CHARACTER_COUNT; id++)
			{
				GameObject item = GameNode("Char" + id, content.transform);
				item.AddComponent<UICharHolder>().charID = id;
				UIShopItem shopItem = item.AddComponent<UIShopItem>();
				shopItem.shopItemID = "char";
				// the Golden Monkey's and the exclusive characters' (56 to 59, named outside the Characters/ terms) Info popups
				shopItem.specialItemID = id == 2 ? 3 : id >= 56 ? 4 : 0;
				shopItem.isSpecialItem = shopItem.specialItemID != 0;
				items.Add(item);
			}
			items.Add(ShopBundle("StarterBundle", 1, content.transform));
			items.Add(ShopBundle("GoldenBundle", 2, content.transform));
			for (int k = 1; k <= items.Count; k++)
				items[k - 1].transform.localPosition = new Vector3(100f * (k - 1) - 3090f, 0f, 0f);

			new GameObject("Shop").AddComponent<UIShop>().content = content;
		}

		/// <summary>Every achievement of the game, coins spent and characters collected, also defined on each sign-in service.</summary>
		internal static AchievementConfigurationData[] GameAchievements()
		{
			AchievementConfigurationData[] achievements = new[] { "coins_spent_1", "coins_spent_2", "coins_spent_3", "characters_2", "characters_3", "characters_4" }
				.Select((id, i) => new AchievementConfigurationData { id = id, idApple = "com.example.game." + id, idGoogle = "CgkIexample" + (i + 4), idAmazon = "amzn_" + id })
				.ToArray();
			foreach (AchievementConfigurationData a in achievements)
			{
				ServiceHost.GameCenter.DefineAchievement(a.idApple, a.id, "Done", "To do", true);
				ServiceHost.GooglePlay.DefineAchievement(a.idGoogle, a.id, "Done", "To do", true);
				ServiceHost.GameCircle.DefineAchievement(a.idAmazon, a.id, "Done", "To do", true);
			}
			return achievements;
		}

		/// <summary>Every product the shop sells: the characters, the starter and the golden bundle.</summary>
		internal static ProductConfiguration[] ShopProducts()
		{
			return CharacterInfo.ShopIDToPlayerPrefsKey.Keys.Concat(new[] { "StarterBundle", "GoldenBundle" })
				.Select(id => new ProductConfiguration { id = id, AppleAppStoreID = "com.example.game." + id, GooglePlayID = "com.example.game." + id.ToLowerInvariant(), AmazonStoreID = "com.example.game.amzn." + id, productType = ProductConfiguration.ProductType.NonConsumable })
				.ToArray();
		}

		static void ShopPopup(string name, string buyButton, Transform parent)
		{
			GameObject popup = GameNode(name, parent);
			popup.AddComponent<UIBasicPopup>();
			if (buyButton == null) return;
			GameButton(buyButton, popup.transform);
			GameText("Text", popup.transform.Find(buyButton));
		}

		static GameObject ShopBundle(string product, int bundleID, Transform parent)
		{
			GameObject item = GameNode(product, parent);
			UIShopItem shopItem = item.AddComponent<UIShopItem>();
			shopItem.isSpecialItem = true;
			shopItem.specialItemID = bundleID;
			shopItem.shopItemID = product;
			item.AddComponent<UIBundleChest>().chest = GameNode("chest", item.transform).AddComponent<Animator>();
			return item;
		}
	}
}

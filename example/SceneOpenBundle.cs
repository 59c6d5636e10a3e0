// Scene "OpenBundle": a bought bundle's chest, the holders its characters, bonus boards and coins appear in,
// and 59 blank character prefabs.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		public static void OpenBundle()
		{
			Services(GameAchievements());
			GameSounds();

			Transform canvas = new GameObject("Canvas").transform;
			GameNode("Headline", canvas);
			GameText("HeadlineText", canvas.Find("Headline"));
			GameButton("ButtonOpen", canvas);
			GameButton("ButtonNext", canvas);
			RewardChest("ChestHolder", canvas);
			Transform holder2 = RewardHolders(canvas);
			GameNode("CoinHolderSub", holder2);

			new GameObject("OpenBundle").AddComponent<UIOpenBundle>().chars = CharPrefabs();
		}

		/// <summary>A chest at ChestHolder/holder/chest.</summary>
		static void RewardChest(string name, Transform parent)
		{
			GameNode("chest", GameNode("holder", GameNode(name, parent).transform).transform).AddComponent<Animator>();
		}

		/// <summary>The background, the fader and the holders a reward appears in; returns UnlockHolder2.</summary>
		static Transform RewardHolders(Transform canvas)
		{
			GameNode("bg", canvas);
			Transform holder = GameNode("UnlockHolder", canvas).transform;
			GameNode("Gfx_swirl", holder);
			GameNode("CharHolderSub", holder);
			Transform holder2 = GameNode("UnlockHolder2", canvas).transform;
			Transform bonus = GameNode("BonusHolderSub", holder2).transform;
			for (int i = 1; i <= 3; i++)
			{
				GameObject board = GameNode("bonusBoard" + i, bonus);
				board.AddComponent<MeshRenderer>();
				UIPowerupLocalization localization = board.AddComponent<UIPowerupLocalization>();
				localization.EN_Material = new Material { name = "Bonus" + i + "_EN" };
				localization.DE_Material = new Material { name = "Bonus" + i + "_DE" };
				localization.FR_Material = new Material { name = "Bonus" + i + "_FR" };
				localization.ES_Material = new Material { name = "Bonus" + i + "_ES" };
			}
			GameText("TextCharName", canvas);
			GameNode("TextNew", canvas);
			GameNode("Blackfader", canvas).AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
			return holder2;
		}

		/// <summary>A blank prefab a character, Char1 to Char59, kept under an inactive holder.</summary>
		static GameObject[] CharPrefabs()
		{
			Transform prefabs = new GameObject("CharPrefabs").transform;
			prefabs.gameObject.SetActive(false);
			GameObject[] chars = new GameObject[Settings.CHARACTER_COUNT];
			for (int i = 0; i < chars.Length; i++)
				chars[i] = GameNode("Char" + (i + 1), prefabs);
			return chars;
		}
	}
}

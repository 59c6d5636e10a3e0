// Scene "PickChest": three chests bought with coins, three more behind a video ad, the reward holders, the
// screenshot camera and 59 blank character prefabs.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		public static void PickChest()
		{
			Services(GameAchievements());
			GameSounds();

			Transform canvas = new GameObject("Canvas").transform;
			GameNode("Headline1", canvas);
			GameNode("Headline2", canvas);
			GameNode("Logo", canvas);
			for (int i = 1; i <= 6; i++)
			{
				GameButton("ButtonPick" + i, canvas);
				RewardChest("ChestHolder" + i, canvas);
			}
			foreach (string name in new[] { "ButtonNext1", "ButtonNext2", "ButtonAbort", "ButtonShare" })
				GameButton(name, canvas);
			RewardHolders(canvas);
			GameNode("TextTryAgain", canvas);
			GameText("TextCharNameScreenshot", canvas);
			new GameObject("ScreenshotCamera").AddComponent<Camera>();

			new GameObject("PickChest").AddComponent<UIPickChest>().chars = CharPrefabs();
		}
	}
}
